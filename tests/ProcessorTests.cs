/*
 * Runs each processor on one hand-built row and checks the resulting states, building cells from
 * strings and clue arrays whose Index matches their position.
 */
using System;
using PicLogic.Processors;
using Xunit;

namespace PicLogic.Tests
{
	public class ProcessorTests
	{
		/// <summary>
		/// '.' Unknown, '#' Fill, 'x' None; digits give a Fill tied to that row clue.
		/// </summary>
		private static Brock[] Line(string cells)
		{
			// Digits are neither '.' nor 'x', so they become Fill cells tied to the clue with that
			// index.
			return Array.ConvertAll(cells.ToCharArray(), c => new Brock
			{
				State = c == '.' ? BrockState.Unknown : c == 'x' ? BrockState.None : BrockState.Fill,
				HorizNumIndex = char.IsDigit(c) ? c - '0' : -1
			});
		}

		private static ContinuityNumber[] Numbers(params int[] numbers)
		{
			ContinuityNumber[] nums = new ContinuityNumber[numbers.Length];
			for(int i = 0; i < numbers.Length; i++)
			{
				nums[i] = new ContinuityNumber{Number = numbers[i], Index = i};
			}
			return nums;
		}

		private static string States(Brock[] line)
		{
			return string.Concat(Array.ConvertAll(line, b => b.State == BrockState.Fill ? "#" : b.State == BrockState.None ? "x" : "."));
		}

		[Fact]
		public void OverlapFillsTheMiddleAndTiesItToTheClue()
		{
			ContinuityNumber[] nums = Numbers(4);
			Brock[] line = Line(".....");
			// Clue 4 in 5 cells fits at 0-3 or 1-4; cells 1-3 lie in both, so they are filled,
			// tied to clue 0, and FillCount is recounted to 3.
			Assert.Equal(new[]{1, 2, 3}, new OverlapProcessor().Execute(nums, line, true));
			Assert.Equal(".###.", States(line));
			Assert.Equal(0, line[2].HorizNumIndex);
			// A horizontal run leaves the column index untouched.
			Assert.Equal(-1, line[2].VertNumIndex);
			Assert.Equal(3, nums[0].FillCount);
		}

		[Fact]
		public void FromEdgeCompletesARunStartingAtTheEdge()
		{
			ContinuityNumber[] nums = Numbers(3, 1);
			Brock[] line = Line("#.......");
			new FromEdgeProcessor().Execute(nums, line, true);
			Assert.Equal("###x....", States(line));
			Assert.True(nums[0].Fixed);
		}

		[Fact]
		public void NotReachCrossesOutCellsTheFirstRunCannotReach()
		{
			ContinuityNumber[] nums = Numbers(2);
			// FillCount is set by hand because Line does not go through SetNumIndex.
			nums[0].FillCount = 1;
			Brock[] line = Line("....0.");
			new NotReachProcessor().Execute(nums, line, true);
			// A run of 2 containing cell 4 covers at most cells 3-5, so cells 0-2 are crossed out.
			Assert.Equal("xxx.#.", States(line));
		}

		[Fact]
		public void NarrowCrossesOutAGapTooShortForTheFirstRun()
		{
			Brock[] line = Line("..x......");
			new NarrowProcessor().Execute(Numbers(3), line, true);
			// The two cells before the None cannot hold a run of 3.
			Assert.Equal("xxx......", States(line));
		}

		[Fact]
		public void SplitCrossesOutStretchesShorterThanEveryOpenClue()
		{
			Brock[] line = Line("...x..x..");
			new SplitProcessor().Execute(Numbers(3), line, true);
			// Both 2-cell stretches after a None are shorter than the only clue, 3.
			Assert.Equal("...xxxxxx", States(line));
		}

		[Fact]
		public void FinishedLineHasItsUnknownCellsCrossedOut()
		{
			Brock[] line = Line(".....");
			// Run vertically, the zero clue leaves nothing to fill, and all five Unknown cells are
			// reported and set to None.
			Assert.Equal(5, new OverlapProcessor().Execute(Numbers(0), line, false).Length);
			Assert.Equal("xxxxx", States(line));
		}
	}
}
