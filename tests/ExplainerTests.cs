/*
 * Checks the solver on a small 5x5 puzzle written to a temporary file and read with
 * ChallengeSheetReader, comparing the grid as a string of rows separated by '/'. Explainer is run
 * directly for a single step and for a full solve. MainForm is driven through reflection on its
 * private fields and handlers to check how pressing Enter and closing behave while the solver
 * thread is waiting.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace PicLogic.Tests
{
	public class ExplainerTests
	{
		private static Sheet ReadPuzzle()
		{
			string path = Path.GetTempFileName();
			// Lines under [V] are column clues and lines under [H] are row clues, five of each, so
			// the grid is 5 by 5; "0" is a row with no filled cells.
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
			// With Step 1 only the first changed line is applied: the overlap processor runs first
			// on row 0, where clue 3 placed left (0-2) and right (2-4) shares only cell 2.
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
			// Each row matches its clue, e.g. row 2 "#x#x#" is 1 1 1, and column 2 reads
			// #,#,#,x,#, which is 3 1.
			Assert.Equal("x###x/#####/#x#x#/xxxxx/xx#xx/", Picture(sheet));
			Assert.True(sheet.HorizNumbers.TrueForAll(numbers => Array.TrueForAll(numbers, number => number.Fixed)));
			Assert.True(sheet.VertNumbers.TrueForAll(numbers => Array.TrueForAll(numbers, number => number.Fixed)));
		}

		private static FieldInfo Field(string name)
		{
			return typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
		}

		private static void Call(MainForm form, string name, params object[] args)
		{
			typeof(MainForm).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
		}

		/// <summary>Shows the puzzle, presses All and waits until the solver blocks in Invoke.</summary>
		private static Thread StartAllAndWaitInInvoke(MainForm form)
		{
			Field("_sheet").SetValue(form, ReadPuzzle());
			Call(form, "InitializeSheet");
			form.Show();
			Call(form, "ToolStripButtonAllClick", null, EventArgs.Empty);
			Thread solver = (Thread)Field("thread").GetValue(form);
			// Spins until the solver thread is blocked, so the handlers below run while it is
			// still mid-solve.
			while(solver.ThreadState != ThreadState.WaitSleepJoin)
			{
				Thread.Sleep(1);
			}
			return solver;
		}

		[Fact]
		public void EnterWhileTheSolverWaitsStartsNoSecondSolver()
		{
			using(MainForm form = new MainForm())
			{
				Thread solver = StartAllAndWaitInInvoke(form);
				Call(form, "ToolStripTextBoxStepKeyPress", null, new KeyPressEventArgs('\r'));
				// The same thread instance means pressing Enter did not replace the running
				// solver.
				Assert.Same(solver, Field("thread").GetValue(form));
				form.Close();
			}
		}

		[Fact]
		public void ClosingWhileTheSolverWaitsEndsOnceTheSolverIsDone()
		{
			Thread solver = null;
			Thread ui = new Thread(() =>
			{
				using(MainForm form = new MainForm())
				{
					solver = StartAllAndWaitInInvoke(form);
					form.Close();
				}
			});
			// Background, so a hung UI thread cannot keep the test process alive; Join with a 10 s
			// limit turns a hang into a failure.
			ui.IsBackground = true;
			ui.Start();
			Assert.True(ui.Join(10000));
			Assert.False(solver.IsAlive);
		}
	}
}
