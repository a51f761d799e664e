/*
 * Blanks open cells ahead of the first unfixed clue that lie in segments too short to hold it.
 * Execute runs CheckNarrow from the start, then again on the clue and cell arrays reversed in
 * place, maps the reversed pass's indexes back through ReverseBrockIndexValue, and restores the
 * arrays.
 */
using System;
using System.Collections.Generic;

namespace PicLogic.Processors
{
	/// <summary>
	/// None判定のみにして絞っていく.
	/// </summary>
	public class NarrowProcessor : BaseProcessor
	{
		#region コンストラクタ
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public NarrowProcessor()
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
			updateIndexes.AddRange(CheckNarrow(nums, line));

			// 並びを反転する
			Array.Reverse(nums);
			Array.Reverse(line);

			// 末尾から詰めてチェック
			updateIndexes.AddRange(ReverseBrockIndexValue(CheckNarrow(nums, line), line.Length));

			// 並びを戻す
			Array.Reverse(nums);
			Array.Reverse(line);

			return updateIndexes.ToArray();
		}

		/// <summary>
		/// 絞り込めるところまで絞る.
		/// </summary>
		/// <param name="nums">行・列の連続数</param>
		/// <param name="line">行または列の状態</param>
		/// <returns>変更対象になったインデックスの配列</returns>
		private int[] CheckNarrow(ContinuityNumber[] nums, Brock[] line)
		{
			List<int> updateIndexes = new List<int>();

			int startIndex = 0;
			for(int numIndex = 0; numIndex < nums.Length; numIndex++)
			{
				ContinuityNumber number = nums[numIndex];

				// A fixed clue is stepped over by finding the first cell with its Index and moving
				// past the painted cells there.
				if(number.Fixed)
				{
					// 既に確定しているものはスキップ
					startIndex = FindNumIndexEqual(line, startIndex, number.Index);
					startIndex = FindStateNotEqual(line, startIndex, BrockState.Fill);
					continue;
				}

				// Noneで区切られた範囲ごとに調べる
				while(startIndex < line.Length)
				{
					// Each pass handles one None-separated segment; since every earlier clue is
					// fixed, a segment shorter than this clue can hold no run and is blanked
					// whole. Example: clue 3 with segments of 2 then 4 cells blanks the 2 and
					// stops at the 4.
					startIndex = FindStateNotEqual(line, startIndex, BrockState.None);

					// None、もしくは配列の終了までのブロック数を取得
					int noneIndex = FindStateEqual(line, startIndex, BrockState.None);
					int length = noneIndex - startIndex;
					log.DebugFormat("index={0}, count={1}, number={2}", startIndex, length, number.Number);

					if(length >= number.Number)
					{
						// 指定した連続数が入るのでここまで
						break;
					}

					// Noneに変える
					updateIndexes.AddRange(SetStateNone(line, startIndex, length));
					startIndex += length;
				}

				// 未確定の連続数より後ろは絞り込めない
				break;
			}

			return updateIndexes.ToArray();
		}

		/// <summary>
		/// Noneにする.
		/// </summary>
		/// <param name="line">行、または列の状態</param>
		/// <param name="index">Noneにする開始インデックス</param>
		/// <param name="length">Noneにする状態の数</param>
		private int[] SetStateNone(Brock[] line, int index, int length)
		{
			List<int> updateIndexes = new List<int>();

			// The loop also stops at the line's end, whatever length asks for.
			for(int i = 0; i < length && index + i < line.Length; i++)
			{
				Brock brock = line[index + i];
				if(brock.State != BrockState.None)
				{
					if(brock.State != BrockState.Unknown)
					{
						// A cell that is not Unknown is still set to None after the error is
						// logged.
						log.ErrorFormat("Unknownになっていない!! index={0}", (index + i));
					}
					if(SetState(line, index + i, BrockState.None))
					{
						updateIndexes.Add(index + i);
					}
				}
			}

			return updateIndexes.ToArray();
		}
		#endregion
	}
}
