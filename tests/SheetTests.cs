/*
 * Checks that ChallengeSheetReader counts only clue lines: three [V] lines give a width of 3, two
 * [H] lines give a height of 2, the text line is dropped, and a "0" line is kept as one clue of 0.
 */
using System;
using System.IO;
using Xunit;

namespace PicLogic.Tests
{
	public class SheetTests
	{
		[Fact]
		public void ReadSkipsOtherLinesAndKeepsZeroLines()
		{
			string path = Path.GetTempFileName();
			File.WriteAllText(path, "[V]\n2\n0\n1\nnot a clue\n[H]\n1 1\n1\n");
			Sheet sheet = ChallengeSheetReader.Read(path);
			File.Delete(path);

			Assert.Equal(3, sheet.BrockHorizCount);
			Assert.Equal(2, sheet.BrockVertCount);
			Assert.Equal(new[]{2, 0, 1}, sheet.VertNumbers.ConvertAll(numbers => numbers[0].Number));
			// The "1 1" line gives two clues, indexed 0 and 1 in order.
			Assert.Equal(new[]{1, 1}, Array.ConvertAll(sheet.HorizNumbers[0], number => number.Number));
			Assert.Equal(new[]{0, 1}, Array.ConvertAll(sheet.HorizNumbers[0], number => number.Index));
			Assert.Single(sheet.HorizNumbers[1]);
		}
	}
}
