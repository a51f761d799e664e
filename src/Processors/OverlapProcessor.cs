/*
 * Paints Unknown cells that the leftmost and rightmost placements of the clues, from TrySetLeft
 * and TrySetRight, assign to the same clue.
 */
using System.Collections.Generic;

namespace PicLogic.Processors
{
	/// <summary>
	/// 先頭から詰めたものと、末尾から詰めたものの重複部分を確定させる.
	/// </summary>
	public class OverlapProcessor : BaseProcessor
	{
		#region コンストラクタ
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public OverlapProcessor()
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

			DebugLog("状態", line);

			// 先頭から詰めてみる
			int[] setMinFill = TrySetLeft(nums, line);

			// 末尾から詰めてみる
			int[] setMaxFill = TrySetRight(nums, line);

			// Both placement arrays are logged only when debug output is on.
			if(log.IsDebugEnabled)
			{
				DebugLog("先頭から詰めてみた結果", setMinFill);
				DebugLog("末尾から詰めてみた結果", setMaxFill);
			}

			// 両方Fillかつ連続した数値が同じだったら確定したことになる
			for(int i = 0; i < line.Length; i++)
			{
				// Values of 0 or more are taken as clue indexes; when both placements give the
				// same one, an Unknown cell is painted and given that index, while None cells are
				// left alone.
				if(setMinFill[i] >= 0 && setMinFill[i] == setMaxFill[i] &&
					(line[i].State != BrockState.None))
				{
					log.DebugFormat("index={0}, numIndex={1}", i, setMinFill[i]);
					if(line[i].State == BrockState.Unknown)
					{
						// Fillとして確定できる
						if(SetStateAndNumIndex(line, i, BrockState.Fill, setMinFill[i]))
						{
							updateIndexes.Add(i);
						}
					}
				}
			}
			
			return updateIndexes.ToArray();
		}
		#endregion
	}
}
