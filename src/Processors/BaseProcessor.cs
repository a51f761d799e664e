/*
 * Base of the line solvers. The public Execute records the orientation and the clue array in
 * fields, runs the subclass's Execute on one row or column, and then turns each remaining Unknown
 * cell into None when every clue reports Fixed. The protected helpers read and write the clue
 * index for the current orientation, so they only give correct results during an Execute call,
 * after those fields are set. SetState and SetNumIndex return false when nothing changes, so
 * callers collect only indexes that really changed. Forward searches return line.Length for "not
 * found" and the backward search returns -1.
 */
using System;
using System.Collections.Generic;
using System.Text;
using log4net;

namespace PicLogic.Processors
{
	/// <summary>
	/// 行または列を1本ずつ解く処理の基底クラス.
	/// </summary>
	public abstract class BaseProcessor
	{
		/// <summary>
		/// ロガー.
		/// </summary>
		protected readonly ILog log;

		/// <summary>
		/// 行ならtrue, 列ならfalse.
		/// </summary>
		private bool _horizontal;

		/// <summary>
		/// 処理中の行または列の連続数.
		/// </summary>
		private ContinuityNumber[] _nums;

		#region コンストラクタ
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		protected BaseProcessor()
		{
			// GetType gives the concrete subclass, so log output is named after each processor.
			log = LogManager.GetLogger(GetType());
		}
		#endregion

		#region パブリックメソッド
		/// <summary>
		/// 行または列1本に対してチェック実行.
		/// </summary>
		/// <param name="nums">行または列の連続数</param>
		/// <param name="line">行または列のブロック</param>
		/// <param name="horizontal">行ならtrue, 列ならfalse</param>
		/// <returns>変更対象になったインデックスの配列</returns>
		public int[] Execute(ContinuityNumber[] nums, Brock[] line, bool horizontal)
		{
			// Set before the subclass runs because GetNumIndex and SetNumIndex read these fields.
			_horizontal = horizontal;
			_nums = nums;
			List<int> updateIndexes = new List<int>(Execute(nums, line));

			// 連続数がすべて確定したら残りのUnknownはNoneになる
			if(Array.TrueForAll(nums, number => number.Fixed))
			{
				// An empty nums array also passes TrueForAll, so every Unknown cell of such a line
				// becomes None.
				for(int i = 0; i < line.Length; i++)
				{
					if(line[i].State == BrockState.Unknown && SetState(line, i, BrockState.None))
					{
						updateIndexes.Add(i);
					}
				}
			}

			return updateIndexes.ToArray();
		}
		#endregion

		#region プライベートメソッド
		/// <summary>
		/// チェック実行.
		/// </summary>
		/// <param name="nums">行または列の連続数</param>
		/// <param name="line">行または列のブロック</param>
		/// <returns>変更対象になったインデックスの配列</returns>
		protected abstract int[] Execute(ContinuityNumber[] nums, Brock[] line);

		/// <summary>
		/// ブロックの状態をデバッグ出力する.
		/// </summary>
		/// <param name="title">見出し</param>
		/// <param name="line">行または列のブロック</param>
		protected void DebugLog(string title, Brock[] line)
		{
			if(log.IsDebugEnabled)
			{
				StringBuilder builder = new StringBuilder();
				foreach(Brock brock in line)
				{
					builder.Append(brock.State == BrockState.Fill ? '#' : brock.State == BrockState.None ? 'x' : '.');
				}
				log.DebugFormat("{0}: {1}", title, builder);
			}
		}

		/// <summary>
		/// 値の並びをデバッグ出力する.
		/// </summary>
		/// <param name="title">見出し</param>
		/// <param name="values">出力する値</param>
		protected void DebugLog(string title, int[] values)
		{
			if(log.IsDebugEnabled)
			{
				log.DebugFormat("{0}: {1}", title, string.Join(",", values));
			}
		}

		/// <summary>
		/// ブロックに振られた連続数のインデックスを取得する.
		/// </summary>
		/// <param name="brock">ブロック</param>
		/// <returns>連続数のインデックス. -1は未割当て</returns>
		protected int GetNumIndex(Brock brock)
		{
			return _horizontal ? brock.HorizNumIndex : brock.VertNumIndex;
		}

		/// <summary>
		/// ブロックに連続数のインデックスを振り、連続数のFillCountを合わせる.
		/// </summary>
		/// <param name="line">行または列のブロック</param>
		/// <param name="index">ブロックの位置</param>
		/// <param name="numIndex">連続数のインデックス</param>
		/// <returns>変更したらtrue</returns>
		protected bool SetNumIndex(Brock[] line, int index, int numIndex)
		{
			int oldNumIndex = GetNumIndex(line[index]);
			if(oldNumIndex == numIndex)
			{
				return false;
			}

			if(_horizontal)
			{
				line[index].HorizNumIndex = numIndex;
			}
			else
			{
				line[index].VertNumIndex = numIndex;
			}

			// Both the clue that lost the cell and the clue that gained it are recounted by
			// scanning the whole line, so FillCount equals the number of cells in this line tied
			// to that clue.
			foreach(ContinuityNumber number in _nums)
			{
				if(number.Index == oldNumIndex || number.Index == numIndex)
				{
					number.FillCount = Array.FindAll(line, brock => GetNumIndex(brock) == number.Index).Length;
				}
			}
			return true;
		}

		/// <summary>
		/// ブロックの状態を設定する.
		/// </summary>
		/// <param name="line">行または列のブロック</param>
		/// <param name="index">ブロックの位置</param>
		/// <param name="state">状態</param>
		/// <returns>変更したらtrue</returns>
		protected bool SetState(Brock[] line, int index, BrockState state)
		{
			if(line[index].State == state)
			{
				return false;
			}
			line[index].State = state;
			return true;
		}

		/// <summary>
		/// ブロックの状態と連続数のインデックスを設定する.
		/// </summary>
		/// <param name="line">行または列のブロック</param>
		/// <param name="index">ブロックの位置</param>
		/// <param name="state">状態</param>
		/// <param name="numIndex">連続数のインデックス</param>
		/// <returns>どちらかを変更したらtrue</returns>
		protected bool SetStateAndNumIndex(Brock[] line, int index, BrockState state, int numIndex)
		{
			// SetState runs first, on its own line, so the short-circuit || can never skip it, and
			// SetNumIndex is always called as well.
			bool stateChanged = SetState(line, index, state);
			return SetNumIndex(line, index, numIndex) || stateChanged;
		}

		/// <summary>
		/// 指定した状態のブロックを探す.
		/// </summary>
		/// <returns>見つかった位置. 見つからなければline.Length</returns>
		protected int FindStateEqual(Brock[] line, int index, BrockState state)
		{
			return FindStateEqual(line, index, line.Length, state);
		}

		/// <summary>
		/// index からcount個の範囲で指定した状態のブロックを探す.
		/// </summary>
		/// <returns>見つかった位置. 見つからなければline.Length</returns>
		protected int FindStateEqual(Brock[] line, int index, int count, BrockState state)
		{
			// Searches [index, index + count), clipped at the end of the line; for example, with
			// count 2 from index 3 only cells 3 and 4 are checked, and a miss returns line.Length
			// even when the range ended earlier.
			for(int i = index; i < line.Length && i < index + count; i++)
			{
				if(line[i].State == state)
				{
					return i;
				}
			}
			return line.Length;
		}

		/// <summary>
		/// 指定した状態ではないブロックを探す.
		/// </summary>
		/// <returns>見つかった位置. 見つからなければline.Length</returns>
		protected int FindStateNotEqual(Brock[] line, int index, BrockState state)
		{
			for(int i = index; i < line.Length; i++)
			{
				if(line[i].State != state)
				{
					return i;
				}
			}
			return line.Length;
		}

		/// <summary>
		/// indexのブロックと同じ状態が続く数を数える.
		/// </summary>
		/// <returns>同じ状態のブロック数. indexが範囲外なら0</returns>
		protected int CountSameState(Brock[] line, int index)
		{
			if(index >= line.Length)
			{
				return 0;
			}
			// Example: states Fill, Fill, None from index 0 make FindStateNotEqual return 2, so
			// the run length is 2.
			return FindStateNotEqual(line, index, line[index].State) - index;
		}

		/// <summary>
		/// 指定した連続数のインデックスが振られたブロックを探す.
		/// </summary>
		/// <returns>見つかった位置. 見つからなければline.Length</returns>
		protected int FindNumIndexEqual(Brock[] line, int index, int numIndex)
		{
			for(int i = index; i < line.Length; i++)
			{
				if(GetNumIndex(line[i]) == numIndex)
				{
					return i;
				}
			}
			return line.Length;
		}

		/// <summary>
		/// index から逆順に、指定した連続数のインデックスが振られたブロックを探す.
		/// </summary>
		/// <returns>見つかった位置. 見つからなければ-1</returns>
		protected int FindNumIndexEqualRev(Brock[] line, int index, int numIndex)
		{
			for(int i = index; i >= 0; i--)
			{
				if(GetNumIndex(line[i]) == numIndex)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// 連続数のインデックスから配列中の位置を探す.
		/// </summary>
		/// <returns>numsの中の位置. 見つからなければ-1</returns>
		protected int FindNumber(ContinuityNumber[] nums, int numIndex)
		{
			return Array.FindIndex(nums, number => number.Index == numIndex);
		}

		/// <summary>
		/// fillStartIndexから続くFillに当てはまりうる連続数のインデックスを取得する.
		/// </summary>
		/// <returns>未確定で、Fillの長さ以上の連続数のインデックス</returns>
		protected int[] GetMatchNumIndexes(ContinuityNumber[] nums, Brock[] line, int fillStartIndex)
		{
			// Counts the run of whatever state is at fillStartIndex; a start past the end counts
			// 0, which every open clue then matches.
			int fillCount = CountSameState(line, fillStartIndex);
			List<int> numIndexes = new List<int>();
			foreach(ContinuityNumber number in nums)
			{
				// Only open clues at least as long as the run can contain it.
				if(!number.Fixed && number.Number >= fillCount)
				{
					numIndexes.Add(number.Index);
				}
			}
			return numIndexes.ToArray();
		}

		/// <summary>
		/// 反転した並びで求めた位置を元の並びの位置に戻す.
		/// </summary>
		/// <param name="indexes">反転した並びでの位置</param>
		/// <param name="length">行または列の長さ</param>
		/// <returns>元の並びでの位置</returns>
		protected int[] ReverseBrockIndexValue(int[] indexes, int length)
		{
			// Example: with length 5, reversed position 0 maps back to 4, and 4 maps back to 0.
			return Array.ConvertAll(indexes, i => length - 1 - i);
		}

		/// <summary>
		/// 先頭から連続数を詰めてみる.
		/// </summary>
		/// <returns>各ブロックを覆う連続数のインデックス. 覆われなければ-1. 入りきらなければすべて-1</returns>
		protected int[] TrySetLeft(ContinuityNumber[] nums, Brock[] line)
		{
			// Places each clue as far left as it fits, in order, with a gap cell after each; only
			// None cells block a placement, and existing Fill cells are not checked.
			int[] result = Array.ConvertAll(line, brock => -1);
			int start = 0;
			foreach(ContinuityNumber number in nums)
			{
				// A zero clue takes no cells, so it is skipped.
				if(number.Number == 0)
				{
					continue;
				}

				// Noneを含まない位置まで進める
				int none = FindStateEqual(line, start, number.Number, BrockState.None);
				// Each time a None lies inside the window, the window restarts just after it,
				// until the clue's whole length is free of None.
				while(none < line.Length)
				{
					start = none + 1;
					none = FindStateEqual(line, start, number.Number, BrockState.None);
				}

				// Example: clues 2 and 1 on ".x....": clue 0 jumps past the None to cells 2-3,
				// start becomes 5, and clue 1 takes cell 5, giving -1,-1,0,0,-1,1; a clue running
				// past the end gives all -1 instead.
				if(start + number.Number > line.Length)
				{
					return Array.ConvertAll(line, brock => -1);
				}

				for(int i = start; i < start + number.Number; i++)
				{
					result[i] = number.Index;
				}
				// The +1 leaves the gap cell that must separate two runs.
				start += number.Number + 1;
			}
			return result;
		}

		/// <summary>
		/// 末尾から連続数を詰めてみる.
		/// </summary>
		/// <returns>各ブロックを覆う連続数のインデックス. 覆われなければ-1. 入りきらなければすべて-1</returns>
		protected int[] TrySetRight(ContinuityNumber[] nums, Brock[] line)
		{
			// Reverses the caller's arrays in place so TrySetLeft can be reused, which is why both
			// are reversed back before returning; the result is reversed too so its entries line
			// up with the original cell order.
			Array.Reverse(nums);
			Array.Reverse(line);
			int[] result = TrySetLeft(nums, line);
			Array.Reverse(nums);
			Array.Reverse(line);
			Array.Reverse(result);
			return result;
		}
		#endregion
	}
}
