/*
 * Windows Forms window that loads a puzzle sheet from a file, draws its clue numbers and block
 * grid into one off-screen bitmap shown by a PictureBox, and runs an Explainer over that sheet on
 * a background thread. Opening a file sizes the bitmap and window from the sheet's clue and block
 * counts, then draws the numbers and grid lines. Later block changes arrive through the public
 * UpdateBrockState, which marshals onto the UI thread with Invoke and redraws only the touched
 * cell and its linked clues. While the thread is alive, Step, All and Print are ignored and the
 * toolbar is disabled. The bitmap can be saved as PNG or printed scaled to the page.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Threading;
using System.Windows.Forms;

namespace PicLogic
{
	public class MainForm : Form
	{
		/// <summary>
		/// Cell size in pixels; each cell plus its 1-pixel grid line takes BROCK_PIXEL + 1 = 15
		/// pixels, the pitch used by every coordinate calculation below.
		/// </summary>
		private const int BROCK_PIXEL = 14;
		private const string FONT_NAME = "MS Gothic";
		private const float FONT_SIZE = 7.5F;

		private Font _font;
		private StringFormat centeringFormat;
		private Bitmap _bitmap;
		private Sheet _sheet;
		/// <summary>
		/// Clue rows above the grid and clue columns left of it, copied from the sheet in
		/// InitializeSheet; all pixel offsets depend on them.
		/// </summary>
		private int _maxVertNumbersCount;
		private int _maxHorizNumbersCount;
		/// <summary>
		/// Background thread running the Explainer; null until the first Step or All.
		/// </summary>
		private Thread thread;

		/// <summary>
		/// Last hovered cell, -1 while none, so the label updates only when the pointer enters a
		/// different cell.
		/// </summary>
		private int _mouseX;
		private int _mouseY;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer timer1;
		private ToolStripButton toolStripButtonSave;
		private Panel panel1;
		private ToolStripButton toolStripButtonAll;
		private ToolStripLabel toolStripLabelDebug;
		private ToolStripButton toolStripButtonPrint;
		private PrintDocument printDocument1;
		private ToolStripTextBox toolStripTextBoxStep;
		private ToolStripButton toolStripButtonStep;
		private PictureBox pictureBox1;
		private ToolStripButton toolStripButtonOpen;
		private ToolStrip toolStrip1;

		public MainForm()
		{
			InitializeComponent();
			_font = new Font(FONT_NAME, FONT_SIZE);
			centeringFormat = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
			_mouseX = -1;
			_mouseY = -1;
		}
		
		void ToolStripButtonOpenClick(object sender, EventArgs e)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.RestoreDirectory = true;
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				// InitializeSheet must run before DisplaySheet, because drawing uses the cached
				// clue counts and the new bitmap.
				_sheet = ChallengeSheetReader.Read(dialog.FileName);
				InitializeSheet();
				DisplaySheet();
				pictureBox1.Refresh();
			}
		}
		
		private void InitializeSheet()
		{
			_maxVertNumbersCount = _sheet.MaxVertNumbersCount;
			_maxHorizNumbersCount = _sheet.MaxHorizNumbersCount;
			// Example: 3 clue columns and 10 block columns give (3 + 10) * 15 + 1 = 196 pixels;
			// the extra pixel holds the closing grid line.
			int width = (_maxHorizNumbersCount + _sheet.BrockHorizCount) * (BROCK_PIXEL + 1) + 1;
			int height = (_maxVertNumbersCount + _sheet.BrockVertCount) * (BROCK_PIXEL + 1) + 1;
			if (_bitmap != null)
			{
				// The old bitmap is detached from the PictureBox before disposal so it is never
				// painted after being freed.
				pictureBox1.Image = null;
				_bitmap.Dispose();
			}
			_bitmap = new Bitmap(width, height);
			Graphics g = Graphics.FromImage(_bitmap);
			g.FillRectangle(Brushes.White, 0, 0, width, height);
			g.Dispose();
			pictureBox1.Image = _bitmap;
			pictureBox1.Width = width;
			pictureBox1.Height = height;
			// An image larger than the screen's working area leaves the panel, which scrolls, at a
			// fixed size; otherwise the client area fits the bitmap exactly.
			if (width > Screen.GetWorkingArea(this).Width
			    || height > Screen.GetWorkingArea(this).Height)
			{
				panel1.AutoSize = false;
				panel1.Width = Screen.GetWorkingArea(this).Width - 20;
				panel1.Height = Screen.GetWorkingArea(this).Height - 100;
			}
			else
			{
				panel1.AutoSize = false;
				ClientSize = new Size(width, height);
				panel1.Width = width;
				panel1.Height = height;
			}
		}
		
		private void DisplaySheet()
		{
			Graphics g = Graphics.FromImage(_bitmap);
			DisplayVertNumbers(g);
			DisplayHorizNumbers(g);
			DisplayLines(g);
			g.Dispose();
		}
		
		private void DisplayNumber(Graphics g, Rectangle rect, ContinuityNumber number)
		{
			// Numbers whose Fixed flag is set are drawn light gray and the rest black;
			// invalidating the rectangle makes the PictureBox repaint that region from the bitmap.
			g.DrawString(number.Number.ToString(), _font,
			             number.Fixed ? Brushes.LightGray : Brushes.Black,
			             rect, centeringFormat);
			pictureBox1.Invalidate(rect);
		}
		
		private void DisplayVertNumber(Graphics g, int x, int index)
		{
			ContinuityNumber number = _sheet.VertNumbers[x][index];
			// Column clues sit against the top of the grid: with 4 clue rows and a 2-number
			// column, index 0 lands in row 2 and index 1 in row 3.
			Rectangle rect = new Rectangle((_maxHorizNumbersCount + x) * (BROCK_PIXEL + 1),
			                               (_maxVertNumbersCount - _sheet.VertNumbers[x].Length + index) * (BROCK_PIXEL + 1),
			                               BROCK_PIXEL, BROCK_PIXEL);
			DisplayNumber(g, rect, number);
		}
		
		private void DisplayHorizNumber(Graphics g, int y, int index)
		{
			ContinuityNumber number = _sheet.HorizNumbers[y][index];
			// Row clues sit against the left edge of the grid, mirroring the column case.
			Rectangle rect = new Rectangle((_maxHorizNumbersCount - _sheet.HorizNumbers[y].Length + index) * (BROCK_PIXEL + 1),
			                               (_maxVertNumbersCount + y) * (BROCK_PIXEL + 1),
			                               BROCK_PIXEL, BROCK_PIXEL);
			DisplayNumber(g, rect, number);
		}
		
		private void DisplayVertNumbers(Graphics g)
		{
			int i = 0;
			foreach (ContinuityNumber[] numbers in _sheet.VertNumbers)
			{
				for (int y = 0; y < numbers.Length; y++)
				{
					DisplayVertNumber(g, i, y);
				}

				i++;
			}
		}

		private void DisplayHorizNumbers(Graphics g)
		{
			int i = 0;
			foreach (ContinuityNumber[] numbers in _sheet.HorizNumbers)
			{
				for (int x = 0; x < numbers.Length; x++)
				{
					DisplayHorizNumber(g, i, x);
				}

				i++;
			}
		}
		
		private void DisplayLines(Graphics g)
		{
			Pen penNormal = new Pen(Color.LightGray, 1.0F);
			Pen penHighlight = new Pen(Color.Gray, 1.0F);
			int left, right, top, bottom;

			// Short horizontal lines divide the clue rows above the grid, spanning only the block
			// columns.
			left = _maxHorizNumbersCount * (BROCK_PIXEL + 1);
			right = (_maxHorizNumbersCount + _sheet.BrockHorizCount) * (BROCK_PIXEL + 1);
			for (int y = 0; y < _maxVertNumbersCount; y++)
			{
				top = y * (BROCK_PIXEL + 1);
				g.DrawLine(y == 0 ? penHighlight : penNormal, left, top, right, top);
			}

			for (int y = 0; y <= _sheet.BrockVertCount; y++)
			{
				top = (_maxVertNumbersCount + y) * (BROCK_PIXEL + 1);
				g.DrawLine(y == 0 || y == _sheet.BrockVertCount || y % 5 == 0 ? penHighlight : penNormal, 0, top, right, top);
			}

			top = _maxVertNumbersCount * (BROCK_PIXEL + 1);
			bottom = (_maxVertNumbersCount + _sheet.BrockVertCount) * (BROCK_PIXEL + 1);
			for (int x = 0; x < _maxHorizNumbersCount; x++)
			{
				left = x * (BROCK_PIXEL + 1);
				g.DrawLine(x == 0 ? penHighlight : penNormal, left, top, left, bottom);
			}
			
			for (int x = 0; x <= _sheet.BrockHorizCount; x++)
			{
				left = (_maxHorizNumbersCount + x) * (BROCK_PIXEL + 1);
				// Vertical grid lines follow the same rule, running from the top of the clue area
				// to the bottom of the grid.
				g.DrawLine(x == 0 || x == _sheet.BrockHorizCount || x % 5 == 0 ? penHighlight : penNormal, left, 0, left, bottom);
			}
			penNormal.Dispose();
			penHighlight.Dispose();
		}
		
		public delegate void UpdateBrockStateDelegate(int x, int y);
		public void UpdateBrockState(int x, int y)
		{
			// Invoke blocks the calling thread until DisplayBrockState has run on the UI thread;
			// nothing is drawn once the form is hidden.
			UpdateBrockStateDelegate method = new UpdateBrockStateDelegate(DisplayBrockState);
			if (Visible)
			{
				Invoke(method, x, y);
			}
		}
		
		private void DisplayBrockState(int x, int y)
		{
			// Coordinates outside the grid are ignored.
			if (x < _sheet.BrockHorizCount && y < _sheet.BrockVertCount)
			{
				Brock brock = _sheet.Brocks[x, y];
				Graphics g = Graphics.FromImage(_bitmap);
				// The +1 offset places the cell inside its surrounding grid lines.
				Rectangle rect = new Rectangle((_maxHorizNumbersCount + x) * (BROCK_PIXEL + 1) + 1,
				                               (_maxVertNumbersCount + y) * (BROCK_PIXEL + 1) + 1,
				                               BROCK_PIXEL, BROCK_PIXEL);
				switch (brock.State)
				{
					case BrockState.Fill:
						g.FillRectangle(Brushes.Black, rect);
						break;
					// A None block is shown white with an X, Fill solid black, any other state
					// plain white.
					case BrockState.None:
						g.FillRectangle(Brushes.White, rect);
						g.DrawLine(Pens.Black, rect.Left, rect.Top, rect.Right - 1, rect.Bottom - 1);
						g.DrawLine(Pens.Black, rect.Right - 1, rect.Top, rect.Left, rect.Bottom - 1);
						break;
					default:
						g.FillRectangle(Brushes.White, rect);
						break;
				}
				pictureBox1.Invalidate(rect);
				
				// A negative index means the block is not linked to a clue; a linked clue is
				// redrawn so its colour follows the clue's Fixed flag.
				if (brock.VertNumIndex >= 0)
				{
					DisplayVertNumber(g, x, brock.VertNumIndex);
				}
				if (brock.HorizNumIndex >= 0)
				{
					DisplayHorizNumber(g, y, brock.HorizNumIndex);
				}
				g.Dispose();
			}
		}
		
		void ToolStripButtonStepClick(object sender, EventArgs e)
		{
			DoStep(true);
		}
		
		private void DoStep(bool stepExecute)
		{
			// A new run starts only with a sheet loaded and no thread alive.
			if (_sheet != null && !IsThreadRunning())
			{
				int step;
				if (!int.TryParse(toolStripTextBoxStep.Text, out step))
				{
					// Unparseable step text falls back to 1 and is written back to the box.
					step = 1;
					toolStripTextBoxStep.Text = "1";
				}
				
				// Step passes the typed count; All passes -1.
				Explainer explainer = new Explainer() { Sheet = _sheet, Step = stepExecute ? step : -1, Form = this };
				thread = new Thread(new ThreadStart(explainer.Start));
				thread.Start();
				// Disables the toolbar at once if the thread is already running; Timer1Tick later
				// restores it.
				EnableToolbarButtons();
			}
		}
		
		void MainFormFormClosed(object sender, FormClosedEventArgs e)
		{
			// Waits for the solver so it does not keep touching the sheet after the form is gone,
			// handling its pending Invoke calls meanwhile so neither thread waits on the other.
			if (IsThreadRunning())
			{
				while (!thread.Join(10))
				{
					Application.DoEvents();
				}
			}
		}
		
		void ToolStripTextBoxStepKeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter in the step box acts like the Step button; marking it handled stops the key
			// reaching the text box.
			if (e.KeyChar == '\r')
			{
				DoStep(true);
				e.Handled = true;
			}
		}
		
		void ToolStripButtonAllClick(object sender, EventArgs e)
		{
			DoStep(false);
		}
		
		void ToolStripButtonPrintClick(object sender, EventArgs e)
		{
			if (_sheet != null && !IsThreadRunning())
			{
				PrintDialog pd = new PrintDialog();
				pd.Document = printDocument1;
				if (pd.ShowDialog() == DialogResult.OK)
				{
					printDocument1.Print();
				}
			}
		}
		
		void PrintDocument1PrintPage(object sender, PrintPageEventArgs e)
		{
			// Fits the bitmap into the margins with its aspect ratio kept: a 300x150 image (zoom
			// 2) on 600x800 margins gives 1600 > 600, so the height shrinks to 300 and the image
			// prints at 600x300.
			float zoom = (float)_bitmap.Width / _bitmap.Height;
			Rectangle marginbound = e.MarginBounds;
			if (marginbound.Height * zoom > marginbound.Width)
			{
				marginbound.Height = (int)(marginbound.Width / zoom);
			}
			else
			{
				marginbound.Width = (int)(marginbound.Height * zoom);
			}
			
			e.Graphics.DrawImage(_bitmap, marginbound);
			e.HasMorePages = false;
		}
		
		void PictureBox1MouseMove(object sender, MouseEventArgs e)
		{
			if (_sheet != null)
			{
				// Integer division maps pixels to cells: X = 50 with 3 clue columns gives 50 / 15
				// - 3 = 0; clue-area positions give negative values and are skipped.
				int x = e.X / (BROCK_PIXEL + 1) - _maxHorizNumbersCount;
				int y = e.Y / (BROCK_PIXEL + 1) - _maxVertNumbersCount;
				if (x >= 0 && x < _sheet.BrockHorizCount && y >= 0 && y < _sheet.BrockVertCount)
				{
					if (x != _mouseX || y != _mouseY)
					{
						_mouseX = x;
						_mouseY = y;
						Brock brock = _sheet.Brocks[x, y];
						// Shows the cell coordinates and the block's linked row (H) and column (V)
						// clue indexes, with "?" for unlinked ones.
						toolStripLabelDebug.Text = string.Format("({0},{1})H{2}V{3}", x, y,
						                                         brock.HorizNumIndex < 0 ? "?" : brock.HorizNumIndex.ToString(),
						                                         brock.VertNumIndex < 0 ? "?" : brock.VertNumIndex.ToString());
					}
				}
			}
		}
		
		void ToolStripButtonSaveClick(object sender, EventArgs e)
		{
			// No image exists until a sheet has been opened.
			if (pictureBox1.Image == null)
			{
				return;
			}
			SaveFileDialog dialog = new SaveFileDialog();
			dialog.RestoreDirectory = true;
			dialog.Filter = "画像ファイル(*.png)|*.png";
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				pictureBox1.Image.Save(dialog.FileName, System.Drawing.Imaging.ImageFormat.Png);
			}
		}
		
		/// <summary>
		/// The solver counts as running until it ends, also while it waits in Invoke.
		/// </summary>
		private bool IsThreadRunning()
		{
			return thread != null && thread.IsAlive;
		}
		
		void EnableToolbarButtons()
		{
			bool enabled = true;
			// The buttons stay off for the whole thread lifetime; the timer re-enables them within
			// about a second after the solver ends.
			if (IsThreadRunning())
			{
				enabled = false;
			}
			// Open, Step, All, Save and Print share one enabled state.
			toolStripButtonOpen.Enabled = enabled;
			toolStripButtonStep.Enabled = enabled;
			toolStripButtonAll.Enabled = enabled;
			toolStripButtonSave.Enabled = enabled;
			toolStripButtonPrint.Enabled = enabled;
		}
		
		void Timer1Tick(object sender, EventArgs e)
		{
			// Runs every 1000 ms, so the buttons return within about a second after the thread
			// ends.
			EnableToolbarButtons();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.toolStrip1 = new ToolStrip();
			this.toolStripButtonOpen = new ToolStripButton();
			this.toolStripTextBoxStep = new ToolStripTextBox();
			this.toolStripButtonStep = new ToolStripButton();
			this.toolStripButtonAll = new ToolStripButton();
			this.toolStripButtonPrint = new ToolStripButton();
			this.toolStripLabelDebug = new ToolStripLabel();
			this.toolStripButtonSave = new ToolStripButton();
			this.pictureBox1 = new PictureBox();
			this.printDocument1 = new PrintDocument();
			this.panel1 = new Panel();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.toolStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new ToolStripItem[] {
				this.toolStripButtonOpen,
				this.toolStripTextBoxStep,
				this.toolStripButtonStep,
				this.toolStripButtonAll,
				this.toolStripButtonPrint,
				this.toolStripLabelDebug,
				this.toolStripButtonSave});
			this.toolStrip1.Location = new Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new Size(284, 25);
			this.toolStrip1.TabIndex = 0;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// toolStripButtonOpen
			// 
			this.toolStripButtonOpen.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonOpen.Image = ((Image)(resources.GetObject("toolStripButtonOpen.Image")));
			this.toolStripButtonOpen.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonOpen.Name = "toolStripButtonOpen";
			this.toolStripButtonOpen.Size = new Size(23, 22);
			this.toolStripButtonOpen.Text = "open";
			this.toolStripButtonOpen.Click += new EventHandler(this.ToolStripButtonOpenClick);
			// 
			// toolStripTextBoxStep
			// 
			this.toolStripTextBoxStep.Name = "toolStripTextBoxStep";
			this.toolStripTextBoxStep.Size = new Size(30, 25);
			this.toolStripTextBoxStep.Text = "1";
			this.toolStripTextBoxStep.TextBoxTextAlign = HorizontalAlignment.Right;
			this.toolStripTextBoxStep.KeyPress += new KeyPressEventHandler(this.ToolStripTextBoxStepKeyPress);
			// 
			// toolStripButtonStep
			// 
			this.toolStripButtonStep.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonStep.Image = ((Image)(resources.GetObject("toolStripButtonStep.Image")));
			this.toolStripButtonStep.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonStep.Name = "toolStripButtonStep";
			this.toolStripButtonStep.Size = new Size(23, 22);
			this.toolStripButtonStep.Text = "toolStripButton1";
			this.toolStripButtonStep.ToolTipText = "step";
			this.toolStripButtonStep.Click += new EventHandler(this.ToolStripButtonStepClick);
			// 
			// toolStripButtonAll
			// 
			this.toolStripButtonAll.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonAll.Image = ((Image)(resources.GetObject("toolStripButtonAll.Image")));
			this.toolStripButtonAll.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonAll.Name = "toolStripButtonAll";
			this.toolStripButtonAll.Size = new Size(23, 22);
			this.toolStripButtonAll.Text = "All";
			this.toolStripButtonAll.Click += new EventHandler(this.ToolStripButtonAllClick);
			// 
			// toolStripButtonPrint
			// 
			this.toolStripButtonPrint.Alignment = ToolStripItemAlignment.Right;
			this.toolStripButtonPrint.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonPrint.Image = ((Image)(resources.GetObject("toolStripButtonPrint.Image")));
			this.toolStripButtonPrint.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonPrint.Name = "toolStripButtonPrint";
			this.toolStripButtonPrint.Size = new Size(23, 22);
			this.toolStripButtonPrint.Text = "print";
			this.toolStripButtonPrint.Click += new EventHandler(this.ToolStripButtonPrintClick);
			// 
			// toolStripLabelDebug
			// 
			this.toolStripLabelDebug.Name = "toolStripLabelDebug";
			this.toolStripLabelDebug.Size = new Size(0, 22);
			// 
			// toolStripButtonSave
			// 
			this.toolStripButtonSave.Alignment = ToolStripItemAlignment.Right;
			this.toolStripButtonSave.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonSave.Image = ((Image)(resources.GetObject("toolStripButtonSave.Image")));
			this.toolStripButtonSave.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonSave.Name = "toolStripButtonSave";
			this.toolStripButtonSave.Size = new Size(23, 22);
			this.toolStripButtonSave.Text = "save";
			this.toolStripButtonSave.Click += new EventHandler(this.ToolStripButtonSaveClick);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new Size(281, 216);
			this.pictureBox1.TabIndex = 1;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.MouseMove += new MouseEventHandler(this.PictureBox1MouseMove);
			// 
			// printDocument1
			// 
			this.printDocument1.PrintPage += new PrintPageEventHandler(this.PrintDocument1PrintPage);
			// 
			// panel1
			// 
			this.panel1.AutoScroll = true;
			this.panel1.AutoSize = true;
			this.panel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.panel1.Controls.Add(this.pictureBox1);
			this.panel1.Location = new Point(3, 26);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(284, 219);
			this.panel1.TabIndex = 2;
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Interval = 1000;
			this.timer1.Tick += new EventHandler(this.Timer1Tick);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.ClientSize = new Size(284, 242);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.toolStrip1);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimumSize = new Size(290, 270);
			this.Name = "MainForm";
			this.Text = "PicLogic";
			this.FormClosed += new FormClosedEventHandler(this.MainFormFormClosed);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
