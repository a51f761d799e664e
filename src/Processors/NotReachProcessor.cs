/*
 * Blanks cells in front of a partly painted clue that its run cannot reach, as long as every clue
 * before it is fixed. Execute runs CheckReach from the start and then on both arrays reversed in
 * place, mapping indexes back and restoring the arrays.
 */
using System;
using System.Collections.Generic;

namespace PicLogic.Processors
{
	/// <summary>
	/// 数字が到達しないブロックにNoneを設定する.
	/// </summary>
	public class NotReachProcessor : BaseProcessor
	{
		#region コンストラクタ
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public NotReachProcessor()
		{
		}
		#endregion

		#region プライベートメソッド
		/// <summary>
		/// チェック実行.
		/// </summary>
		/// <param name="nums">行または列の連続数</param>
		/// <param name="line">行または列のブロック</param>
		/// <returns>変更対象になったインデックスの配列</returns>
		protected override int[] Execute(ContinuityNumber[] nums, Brock[] line)
		{
			List<int> updateIndexes = new List<int>();

			// 先頭から詰めてチェック
			updateIndexes.AddRange(CheckReach(nums, line));

			// 並びを反転する
			Array.Reverse(nums);
			Array.Reverse(line);

			// 末尾から詰めてチェック
			updateIndexes.AddRange(ReverseBrockIndexValue(CheckReach(nums, line), line.Length));

			// 並びを戻す
			Array.Reverse(nums);
			Array.Reverse(line);

			return updateIndexes.ToArray();
		}

		/// <summary>
		/// 到達しないブロックをNoneにする.
		/// </summary>
		/// <param name="nums">行・列の連続数</param>
		/// <param name="line">行または列の状態</param>
		/// <returns>変更対象になったインデックスの配列</returns>
		private int[] CheckReach(ContinuityNumber[] nums, Brock[] line)
		{
			List<int> updateIndexes = new List<int>();

			// current=直前の連続数まで確定しているか
			bool current = true;
			int startIndex = 0;

			for(int numIndex = 0; numIndex < nums.Length; numIndex++)
			{
				ContinuityNumber number = nums[numIndex];
				log.DebugFormat("numIndex={0} index={1} {2}", numIndex, startIndex, number.ToString());

				if(number.Fixed)
				{
					// 既に確定しているものはスキップ
					startIndex = FindNumIndexEqual(line, startIndex, number.Index);
					// Jumps to the fixed run's first cell by Index and past its same-state cells,
					// so the next clue is checked from there.
					startIndex += CountSameState(line, startIndex);

					// 既に確定していることが分かった以降はcurrent=true
					current = true;
				}
				else
				{
					// 一部が塗られている連続数のみ対象
					if(number.FillCount > 0)
					{
						// Only when every earlier clue is fixed are the cells between startIndex
						// and this clue's known cells surely free of other runs.
						if(current)
						{
							// 状態が定められていないＢｒｏｃｋを探す
							int unknownStartIndex = FindStateEqual(line, startIndex, BrockState.Unknown);

							// 同じインデックス値の先頭Ｂｒｏｃｋを探す
							int fillStartIndex = FindNumIndexEqual(line, startIndex, number.Index);

							// 最後のBrockから逆順に、同じインデックス値の末尾Ｂｒｏｃｋを探す
							int fillLastIndex = FindNumIndexEqualRev(line, line.Length - 1, number.Index);
							log.DebugFormat("unknownStart={0}, startIndex={1}, endIndex={2}", unknownStartIndex, fillStartIndex, fillLastIndex);

							if(unknownStartIndex < fillStartIndex)
							{
								// 同じインデックス値の範囲の長さ
								int count = fillLastIndex - fillStartIndex + 1;
								log.DebugFormat("count={0}", count);

								// The run spans at least fillStartIndex to fillLastIndex and can
								// stretch left by only Number - count cells. Example: Number 4,
								// numbered cells 6 and 7, count 2, minStart 4; with the first
								// Unknown at 1, cells 1 to 3 are blanked.
								if(count < number.Number)
								{
									// 連続数が届きうる最小の位置
									int minStart = fillStartIndex - (number.Number - count);
									log.DebugFormat("minIndex={0}", minStart);

									// The loop uses startIndex itself, leaving it at minStart, or
									// at the first Unknown cell when that is already past
									// minStart.
									for(startIndex = unknownStartIndex; startIndex < minStart; startIndex++)
									{
										// Fill出来ない位置なのでNoneを設定
										if(SetState(line, startIndex, BrockState.None))
										{
											updateIndexes.Add(startIndex);
										}
									}
								}
							}
						}
					}

					// ここまで到達したということはこの連続数の時点では未確定状態
					current = false;
				}
			}

			return updateIndexes.ToArray();
		}
		#endregion
	}
}
