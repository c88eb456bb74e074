/*
 * A help window filled by a read-only, multiline text box that scrolls. Screendialog runs it under
 * Application.Run on whatever thread calls it, and that call returns only once the window closes.
 */
namespace Minesweeper02
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// How to play, as read-only text. MainForm runs Screendialog on a thread of its own.
	/// </summary>
	public class ContentsHelp : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox HelpText;

		private System.ComponentModel.Container components = null;

		public ContentsHelp()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if (components != null)
					components.Dispose();

			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.HelpText = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			//
			// HelpText
			//
			this.HelpText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.HelpText.Multiline = true;
			this.HelpText.Name = "HelpText";
			this.HelpText.ReadOnly = true;
			this.HelpText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.HelpText.TabIndex = 0;
			this.HelpText.Text =
				"Open every cell that holds no mine, and the game is won; open a mine, and it is lost.\r\n\r\n" +
				"Left click: opens a covered cell. It shows how many mines lie around it; a cell with none " +
				"around opens its neighbours too. The first click of a game never hits a mine.\r\n\r\n" +
				"Right click: puts a flag on a covered cell; with Mark(?) on, the next right click makes it '?', " +
				"and the next covers it again.\r\n\r\n" +
				"Both buttons on an opened number: when as many flags lie around it as its number, its other " +
				"neighbours open.\r\n\r\n" +
				"The counter on the left shows the mines less the flags; the clock on the right counts the " +
				"seconds from the first click. Click the face, or press F2, for a new game.\r\n\r\n" +
				"File > Beginner, Intermediate, Expert or Custom.. sets the board's size and mines; " +
				"File > Best Time shows each level's fastest time.";
			//
			// ContentsHelp
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(360, 280);
			this.Controls.Add(this.HelpText);
			this.Name = "ContentsHelp";
			this.Text = "Minesweeper Help";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Runs the window with a message loop of this thread's own, so the game window stays usable.
		/// </summary>
		public void Screendialog()
		{
			// The window has no button, so this returns only when the user closes it from its
			// title bar.
			Application.Run(this);
		}
	}
}
