using System;
using System.IO;
using System.Text;
using Xunit;

namespace PicLogic.Tests
{
	public class ExplainerTests
	{
		private static Sheet ReadPuzzle()
		{
			string path = Path.GetTempFileName();
			File.WriteAllText(path, "[V]\n2\n2\n3 1\n2\n2\n[H]\n3\n5\n1 1 1\n0\n1\n");
			Sheet sheet = ChallengeSheetReader.Read(path);
			File.Delete(path);
			return sheet;
		}

		private static string Picture(Sheet sheet)
		{
			StringBuilder builder = new StringBuilder();
			for(int y = 0; y < sheet.BrockVertCount; y++)
			{
				for(int x = 0; x < sheet.BrockHorizCount; x++)
				{
					BrockState state = sheet.Brocks[x, y].State;
					builder.Append(state == BrockState.Fill ? '#' : state == BrockState.None ? 'x' : '.');
				}
				builder.Append('/');
			}
			return builder.ToString();
		}

		[Fact]
		public void OneStepChangesOneLineOnly()
		{
			Sheet sheet = ReadPuzzle();
			using(MainForm form = new MainForm())
			{
				new Explainer{Sheet = sheet, Step = 1, Form = form}.Start();
			}
			Assert.Equal("..#../...../...../...../...../", Picture(sheet));
		}

		[Fact]
		public void AllSolvesThePuzzle()
		{
			Sheet sheet = ReadPuzzle();
			using(MainForm form = new MainForm())
			{
				new Explainer{Sheet = sheet, Step = -1, Form = form}.Start();
			}
			Assert.Equal("x###x/#####/#x#x#/xxxxx/xx#xx/", Picture(sheet));
			Assert.True(sheet.HorizNumbers.TrueForAll(numbers => Array.TrueForAll(numbers, number => number.Fixed)));
			Assert.True(sheet.VertNumbers.TrueForAll(numbers => Array.TrueForAll(numbers, number => number.Fixed)));
		}
	}
}
