/*
 * Paints cells that must be filled when clues are pushed toward an edge, and blanks cells next to
 * complete runs or cells a clue cannot use. Execute runs FromEdge from the start, reverses the
 * clue and cell arrays in place to run it again from the end, then restores them. FromEdge walks
 * clues and None-separated segments together, passing fixed clues through SkipFixedFill and
 * painting through SetFill.
 */
using System;
using System.Collections.Generic;

namespace PicLogic.Processors
{
	/// <summary>
	/// 端から順に調べていく.
	/// </summary>
	public class FromEdgeProcessor : BaseProcessor
	{
		#region コンストラクタ
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public FromEdgeProcessor()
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
			updateIndexes.AddRange(FromEdge(nums, line));

			// 並びを反転する
			Array.Reverse(nums);
			// Both arrays flip together so clue order still matches cell order, and each clue
			// keeps its Index; indexes from the reversed pass count from the far end, so they go
			// through ReverseBrockIndexValue with the line length.
			Array.Reverse(line);

			// 末尾から詰めてチェック
			updateIndexes.AddRange(ReverseBrockIndexValue(FromEdge(nums, line), line.Length));

			// 並びを戻す
			Array.Reverse(nums);
			// The arrays are the caller's and were reversed in place, so leaving this out would
			// hand later processors a backwards line.
			Array.Reverse(line);

			return updateIndexes.ToArray();
		}

		/// <summary>
		/// Fillになっているブロックを飛ばす.
		/// </summary>
		/// <param name="nums">行または列の連続数</param>
		/// <param name="line">行または列のブロック</param>
		/// <param name="numIndex">確定済みの連続数のインデックス</param>
		/// <param name="index">飛ばす前の位置</param>
		/// <param name="updateIndexes">確定させたブロックのインデックスリスト</param>
		/// <returns>飛ばした次のBrockのインデックス</returns>
		private int SkipFixedFill(ContinuityNumber[] nums, Brock[] line, int numIndex, int index, List<int> updateIndexes)
		{
			// Fillになっているブロックの始まりを見つける
			index = FindStateEqual(line, index, BrockState.Fill);

			// 確定済みの連続数を加算
			index += nums[numIndex].Number;

			// Unknownだった場合はXを付ける
			if(index < line.Length && line[index].State == BrockState.Unknown)
			{
				// The cell after a complete run cannot be painted, or the run would outgrow its
				// clue; it is recorded only when SetState returns true.
				if(SetState(line, index, BrockState.None))
				{
					updateIndexes.Add(index);
				}
			}

			return index;
		}

		/// <summary>
		/// 端から詰める.
		/// </summary>
		/// <param name="nums">行または列の連続数</param>
		/// <param name="line">行または列のブロック</param>
		/// <returns>変更対象になったインデックスの配列</returns>
		private int[] FromEdge(ContinuityNumber[] nums, Brock[] line)
		{
			List<int> updateIndexes = new List<int>();

			DebugLog("状態", line);

			// longest=端、または確定済みの連続数の直後か.
			bool longest = true;

			// numIndex=連続数Vectorを指すインデックス
			int numIndex = 0;

			// startIndex=先頭から何個目のBrockの状態をチェックしているか
			int startIndex = 0;
			while(startIndex < line.Length && numIndex < nums.Length)
			{
				log.DebugFormat("startIndex={0}, numIndex={1}, fix={2}", startIndex, numIndex, longest);

				// 状態が確定している連続数だった場合は飛ばす
				if(nums[numIndex].Fixed)
				{
					log.DebugFormat("既に確定 numIndex={0}", numIndex);

					// No cell from startIndex on carries this clue's Index, so its run lies behind
					// the walk and the clue is dropped without moving.
					if(FindNumIndexEqual(line, startIndex, nums[numIndex].Index) >= line.Length)
					{
						log.DebugFormat("でも通り過ぎている");
						numIndex++;
						continue;
					}

					// Fillになっているブロックを飛ばす
					startIndex = SkipFixedFill(nums, line, numIndex, startIndex, updateIndexes);

					numIndex++;
					longest = true;
				}
				else
				{
					// Noneではないブロックを見つける
					startIndex = FindStateNotEqual(line, startIndex, BrockState.None);

					// 同じ状態のブロックの数を取得
					int spaceCount = CountSameState(line, startIndex);

					bool fuzzyFill = false;

					// startIndexのブロックがFillになるかもしれない
					int fillStartIndex = FindStateEqual(line, startIndex, nums[numIndex].Number, BrockState.Fill);
					// The run must cover the painted cell at fillStartIndex and cannot start
					// before startIndex, so cells fillStartIndex through startIndex + Number - 1
					// are certain; Number 3, startIndex 2 and paint at 3 give fillLength 2,
					// painting cells 3 and 4.
					int fillLength = nums[numIndex].Number - (fillStartIndex - startIndex);

					// longest=trueのとき
					if(longest)
					{
						if(nums[numIndex].Number == 1 && spaceCount == 2 &&
								(startIndex + spaceCount < line.Length && line[startIndex + spaceCount].State == BrockState.Fill))
						{
							// 数字1に対して2個空白があり直後がFillなら、2個目の空白は埋まらない.
							log.DebugFormat("数字1に対して2個空白があるのでXを付ける. index={0}", startIndex);
							// A 1 on the second open cell would join the painted cell after it
							// into a run of 2, and a 1 on the first cell or on the painted cell
							// also leaves this cell blank.
							int index = startIndex + 1;
							if(SetState(line, index, BrockState.None))
							{
								updateIndexes.Add(index);
							}
						}
						else if(nums[numIndex].Number == spaceCount &&
								(startIndex + spaceCount < line.Length && line[startIndex + spaceCount].State == BrockState.Fill))
						{
							// 先頭に連続数と同じ数の空白があり直後がFillなら、先頭は埋まらない.
							log.DebugFormat("数字{0}に対して同数の空白があるので先頭にXを付ける. index={1}", spaceCount, startIndex);
							// Example: Number 3, cells 0 to 2 open and cell 3 painted; a run
							// starting at 0 would merge with cell 3 into 4, so cell 0 is blank.
							if(SetState(line, startIndex, BrockState.None))
							{
								updateIndexes.Add(startIndex);
							}
						}
					}

					// 端でなければFillに振られた番号から連続数を求める
					if(fillStartIndex < line.Length && !longest)
					{
						// Fillの後の連続数のインデックス
						int fillFollowNumIndex = GetNumIndex(line[fillStartIndex]);
						int currentFillCount = CountSameState(line, fillStartIndex);
						log.DebugFormat("currentFillCount={0}", currentFillCount);

						// 番号が振られていない場合
						if(fillFollowNumIndex < 0)
						{
							// マッチする番号を調べ
							int[] matchNumIndexes = GetMatchNumIndexes(nums, line, fillStartIndex);

							// An unnumbered painted cell can fit several clues; only a single
							// candidate lets the walk jump to that clue through FindNumber.
							if(matchNumIndexes.Length == 1)
							{
								// マッチする番号が1つならそのインデックス使用
								log.DebugFormat("match only 1. numIndex={0}", matchNumIndexes[0]);
								numIndex = FindNumber(nums, matchNumIndexes[0]);
								fillLength = nums[numIndex].Number - (fillStartIndex - startIndex);
							}
							else
							{
								// マッチする番号が1つでないなら最小の連続数で塗り、番号とXは付けない
								fillLength = GetMinNumber(nums, matchNumIndexes) - (fillStartIndex - startIndex);
								// With several candidates only the shortest length is certain, so
								// cells are painted with no clue number and no blank after them.
								fuzzyFill = true;
							}
						}
						else if(fillFollowNumIndex != nums[numIndex].Index)
						{
							// インデックスが異なっていたら
							numIndex = FindNumber(nums, fillFollowNumIndex);
							// The painted cell already names another clue, so the walk switches to
							// it and recomputes the length from its Number.
							fillLength = nums[numIndex].Number - (fillStartIndex - startIndex);
						}
					}

					// 最も長い連続数判定はこれで終わり.
					longest = false;
					// Edge rules stay off from here until a fixed clue sets longest again; if
					// nothing gets painted below, the same clue is tried again in the next
					// segment.
					log.DebugFormat("fillStartIndex={0}, fillLength={1}", fillStartIndex, fillLength);

					// Fills only when the run fits in the line, up to and including its last cell.
					if(fillLength > 0 && fillStartIndex + fillLength <= line.Length)
					{
						// 塗りつぶす
						startIndex = SetFill(nums, line, numIndex, fillStartIndex, fillLength, fuzzyFill, updateIndexes);
						numIndex++;
					}
				}

				// Noneになるまでスキップ→ Noneでなくなるまでスキップ
				startIndex = FindStateEqual(line, startIndex, BrockState.None);
				startIndex = FindStateNotEqual(line, startIndex, BrockState.None);
			}

			return updateIndexes.ToArray();
		}

		/// <summary>
		/// 塗りつぶす.
		/// </summary>
		/// <param name="nums">行または列の連続数</param>
		/// <param name="line">行または列のブロック</param>
		/// <param name="numIndex">塗りつぶす連続数のインデックス</param>
		/// <param name="startIndex">塗りつぶしを開始するインデックス</param>
		/// <param name="length">塗りつぶす連続数</param>
		/// <param name="fuzzy">Xを付けない.</param>
		/// <param name="updateIndexes">確定させたブロックのインデックスリスト</param>
		/// <returns>次のループで参照する位置</returns>
		private int SetFill(ContinuityNumber[] nums, Brock[] line, int numIndex, int startIndex, int length, bool fuzzy, List<int> updateIndexes)
		{
			int i = startIndex;
			// Cells already painted with this clue's Index are left as they are; in fuzzy mode
			// only Unknown cells change and no Index is written, since the clue is not known.
			for(i = startIndex; i < startIndex + length; i++)
			{
				Brock brock = line[i];
				// Unknown、または振られた番号が異なるならFillにする
				if((brock.State == BrockState.Unknown) ||
						(!fuzzy && (GetNumIndex(brock) != nums[numIndex].Index)))
				{
					SetState(line, i, BrockState.Fill);
					if(!fuzzy)
					{
						SetNumIndex(line, i, nums[numIndex].Index);
					}

					updateIndexes.Add(i);
				}
			}

			// fuzzyでなく連続数==塗りつぶした数で後続があるならXを付ける
			if(!fuzzy && (nums[numIndex].Number == length) && (i < line.Length))
			{
				// Painting the whole Number completes the run, so an Unknown cell right after it
				// is blanked.
				Brock brock = line[i];
				if((brock.State == BrockState.Unknown) &&
						(SetState(line, i, BrockState.None)))
				{
					updateIndexes.Add(i);
				}
			}

			return i;
		}

		/// <summary>
		/// 連続数の最小値取得.
		/// </summary>
		/// <param name="nums">行または列の連続数</param>
		/// <param name="numIndexes">最小値を取得したい連続数のインデックス</param>
		/// <returns>最小値</returns>
		private int GetMinNumber(ContinuityNumber[] nums, int[] numIndexes)
		{
			// -1 means none seen; with no candidates it is returned as is, so the caller's
			// fillLength is negative and nothing gets painted.
			int number = -1;
			foreach(int i in numIndexes)
			{
				log.DebugFormat("{0}:{1}", i, nums[i].ToString());
				int n = nums[FindNumber(nums, i)].Number;
				if(number < 0 || number > n)
				{
					number = n;
				}
			}

			if(number > 0)
			{
				log.DebugFormat("min={0}", number);
			}

			return number;
		}
		#endregion
	}
}
