/*
 * Splits the line at None cells, blanks unpainted segments too short for the smallest unfixed
 * clue, and numbers painted cells when the painted segments pair one to one with the clues.
 */
using System;
using System.Collections.Generic;

namespace PicLogic.Processors
{
	/// <summary>
	/// Noneで区切られた一連のブロックごとに連続数が合致するかを調べる.
	/// </summary>
	public class SplitProcessor : BaseProcessor
	{
		#region コンストラクタ
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public SplitProcessor()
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
			List<Range> ranges = new List<Range>();

			// This is -1 when every clue is fixed, which makes the end - i < minNumber test always
			// false, so nothing is blanked.
			int minNumber = GetMinNumber(nums);

			// 渡されたラインをNoneで区切ったRangeを取得する.
			for(int i = 0; i < line.Length;i++)
			{
				// Noneではない位置までスキップ
				i = FindStateNotEqual(line, i, BrockState.None);

				int fillCount = 0;
				int end = 0;

				// Noneになるまで繰り返す.
				for(end = i; end < line.Length && line[end].State != BrockState.None; end ++)
				{
					if(line[end].State == BrockState.Fill)
					{
						fillCount ++;
					}
				}

				// Segments with paint are kept for numbering; an unpainted one shorter than
				// minNumber, such as 2 cells when the smallest clue is 3, is blanked.
				if(fillCount > 0)
				{
					// fillした部分がある範囲ならスプリット対象.
					ranges.Add(new Range{Start = i, End = end - 1});
				}
				else if(end - i < minNumber)
				{
					// 最低の数字よりも区切りが小さかったら入る余地がないため，全部Noneにする.
					for(int j = i; j < end; j ++)
					{
						if(SetState(line, j, BrockState.None))
						{
							updateIndexes.Add(j);
						}
					}
				}
				// Setting i to end lets the loop's i++ step over the None that closed the segment.
				i = end;
			}

			// nums.Length counts fixed clues too; with equal counts the i-th painted segment is
			// taken as the i-th clue's, and only painted cells without a number get its Index.
			if(nums.Length == ranges.Count)
			{
				// 分割された数と連続数の数が一致している場合はstateがFillかつnumIndexが-1になっているところにnumIndexを設定する
				for(int i = 0; i < nums.Length; i ++) {
					Range range = ranges[i];
					for(int j = range.Start; j <= range.End; j ++)
					{
						if(line[j].State == BrockState.Fill && GetNumIndex(line[j]) < 0)
						{
							if(SetNumIndex(line, j, nums[i].Index))
							{
								updateIndexes.Add(j);
							}
						}
					}
				}
			}

			return updateIndexes.ToArray();
		}

		/// <summary>
		/// 配列中の最小の数字を取得する.
		/// </summary>
		/// <param name="nums">行または列の連続数</param>
		/// <returns>最小値</returns>
		private int GetMinNumber(ContinuityNumber[] nums)
		{
			int number = -1;
			foreach(ContinuityNumber n in nums)
			{
				if(n.Fixed)
				{
					continue;
				}
				if(number < 0 || number > n.Number)
				{
					number = n.Number;
				}
			}
			return number;
		}
		#endregion

		/// <summary>
		/// 範囲を指すDTOクラス.
		/// </summary>
		private class Range
		{
			public int Start{get;set;}
			public int End{get;set;}
		}
	}
}
