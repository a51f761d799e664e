/*
 * Solves a puzzle by running a fixed list of line processors over every row and then every column
 * of the sheet. Whole passes repeat until a pass changes no cell. Each row or column is gathered
 * into a Brock array, and the indexes a processor reports back are turned into x,y positions for
 * the form to redraw. A line that reports at least one change counts as one step, and the run
 * stops early once Step steps are done.
 */
using PicLogic.Processors;

namespace PicLogic
{
	/// <summary>
	/// 解答用紙を1ステップずつ解いていく.
	/// </summary>
	public class Explainer
	{
		/// <summary>
		/// 解いたステップ数.
		/// </summary>
		private int _stepCount;

		#region プロパティ
		/// <value>解答用紙</value>
		public Sheet Sheet{get;set;}

		/// <value>実行するステップ数. -1なら解けなくなるまで</value>
		public int Step{get;set;}

		/// <value>変更したブロックを表示するフォーム</value>
		public MainForm Form{get;set;}
		#endregion

		#region パブリックメソッド
		/// <summary>
		/// 解き始める. スレッドの本体.
		/// </summary>
		public void Start()
		{
			// Processors run in this order within each pass, so a later one sees the cells the
			// earlier ones set in that same pass.
			BaseProcessor[] processors = new BaseProcessor[]
			{
				new OverlapProcessor(),
				new FromEdgeProcessor(),
				new NotReachProcessor(),
				new NarrowProcessor(),
				new SplitProcessor()
			};

			_stepCount = 0;
			bool changed = true;
			// A pass in which no line changed means no processor can make further progress, so the
			// loop ends even if cells are still Unknown.
			while(changed)
			{
				changed = false;
				foreach(BaseProcessor processor in processors)
				{
					for(int y = 0; y < Sheet.BrockVertCount; y++)
					{
						// Checked before every line, so with Step 1 the run stops right after the
						// first line that changed anything.
						if(IsStepOver())
						{
							return;
						}
						changed |= ExecuteLine(processor, y, true);
					}
					for(int x = 0; x < Sheet.BrockHorizCount; x++)
					{
						if(IsStepOver())
						{
							return;
						}
						changed |= ExecuteLine(processor, x, false);
					}
				}
			}
		}
		#endregion

		#region プライベートメソッド
		/// <summary>
		/// 指定したステップ数を実行し終えたか.
		/// </summary>
		private bool IsStepOver()
		{
			return Step != -1 && _stepCount >= Step;
		}

		/// <summary>
		/// 行または列1本に処理を実行し、変更したブロックを表示する.
		/// </summary>
		/// <param name="processor">処理</param>
		/// <param name="lineIndex">行ならy, 列ならx</param>
		/// <param name="horizontal">行ならtrue, 列ならfalse</param>
		/// <returns>変更があればtrue</returns>
		private bool ExecuteLine(BaseProcessor processor, int lineIndex, bool horizontal)
		{
			int length = horizontal ? Sheet.BrockHorizCount : Sheet.BrockVertCount;
			Brock[] line = new Brock[length];
			for(int i = 0; i < length; i++)
			{
				// Brocks is indexed [x, y]: a row keeps y fixed and walks x, and a column keeps x
				// fixed and walks y.
				line[i] = horizontal ? Sheet.Brocks[i, lineIndex] : Sheet.Brocks[lineIndex, i];
			}

			ContinuityNumber[] nums = horizontal ? Sheet.HorizNumbers[lineIndex] : Sheet.VertNumbers[lineIndex];
			int[] updateIndexes = processor.Execute(nums, line, horizontal);
			foreach(int i in updateIndexes)
			{
				if(horizontal)
				{
					Form.UpdateBrockState(i, lineIndex);
				}
				else
				{
					Form.UpdateBrockState(lineIndex, i);
				}
			}

			if(updateIndexes.Length > 0)
			{
				_stepCount++;
			}
			return updateIndexes.Length > 0;
		}
		#endregion
	}
}
