/*
 * Runs MainForm as the application's window on an STA thread and declares the three block states.
 */
using System;
using System.Windows.Forms;

namespace PicLogic
{
	internal sealed class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainForm());
		}
	}
	
	public enum BrockState : byte
	{
		Unknown,
		Fill,
		None
	}
}
