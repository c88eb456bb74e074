/*
 * A dialog for a custom board. The constructor's values fill the three boxes and also serve as
 * fallbacks for any box that doesn't parse. OK reads each box through ReadField, with the mine
 * limit worked out from the clamped width and height, and saves the result. The Closed handler
 * runs after either button or the close box.
 */
namespace Minesweeper02
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Asks for a custom board. However it closes, it sets IsContinue in Play.resources, so that Main
	/// builds the game window again; only OK saves the new size first.
	/// </summary>
	public class Custom : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label HeightLabel;
		private System.Windows.Forms.Label WidthLabel;
		private System.Windows.Forms.Label MinesLabel;
		private System.Windows.Forms.TextBox HeightBox;
		private System.Windows.Forms.TextBox WidthBox;
		private System.Windows.Forms.TextBox MinesBox;
		private System.Windows.Forms.Button OkButton;
		private System.Windows.Forms.Button CancelCustomButton;

		private int columns;
		private int rows;
		private int totalMine;
		/// <summary>
		/// This value isn't shown or edited here. It is only passed on to SaveAttribute, so
		/// pressing OK keeps the current Mark setting.
		/// </summary>
		private bool mark;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The fields are set before InitializeComponent, which fills the text boxes from them.
		/// </summary>
		public Custom(int _columns,int _rows,int _totalMine,bool _mark)
		{
			columns = _columns;
			rows = _rows;
			totalMine = _totalMine;
			mark = _mark;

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
			this.HeightLabel = new System.Windows.Forms.Label();
			this.WidthLabel = new System.Windows.Forms.Label();
			this.MinesLabel = new System.Windows.Forms.Label();
			this.HeightBox = new System.Windows.Forms.TextBox();
			this.WidthBox = new System.Windows.Forms.TextBox();
			this.MinesBox = new System.Windows.Forms.TextBox();
			this.OkButton = new System.Windows.Forms.Button();
			this.CancelCustomButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// HeightLabel
			//
			this.HeightLabel.Location = new System.Drawing.Point(16, 20);
			this.HeightLabel.Name = "HeightLabel";
			this.HeightLabel.Size = new System.Drawing.Size(56, 20);
			this.HeightLabel.Text = "Height:";
			//
			// WidthLabel
			//
			this.WidthLabel.Location = new System.Drawing.Point(16, 52);
			this.WidthLabel.Name = "WidthLabel";
			this.WidthLabel.Size = new System.Drawing.Size(56, 20);
			this.WidthLabel.Text = "Width:";
			//
			// MinesLabel
			//
			this.MinesLabel.Location = new System.Drawing.Point(16, 84);
			this.MinesLabel.Name = "MinesLabel";
			this.MinesLabel.Size = new System.Drawing.Size(56, 20);
			this.MinesLabel.Text = "Mines:";
			//
			// HeightBox
			//
			this.HeightBox.Location = new System.Drawing.Point(72, 16);
			this.HeightBox.Name = "HeightBox";
			this.HeightBox.Size = new System.Drawing.Size(48, 20);
			this.HeightBox.TabIndex = 0;
			this.HeightBox.Text = rows.ToString();
			//
			// WidthBox
			//
			this.WidthBox.Location = new System.Drawing.Point(72, 48);
			this.WidthBox.Name = "WidthBox";
			this.WidthBox.Size = new System.Drawing.Size(48, 20);
			this.WidthBox.TabIndex = 1;
			this.WidthBox.Text = columns.ToString();
			//
			// MinesBox
			//
			this.MinesBox.Location = new System.Drawing.Point(72, 80);
			this.MinesBox.Name = "MinesBox";
			this.MinesBox.Size = new System.Drawing.Size(48, 20);
			this.MinesBox.TabIndex = 2;
			this.MinesBox.Text = totalMine.ToString();
			//
			// OkButton
			//
			this.OkButton.Location = new System.Drawing.Point(136, 16);
			this.OkButton.Name = "OkButton";
			this.OkButton.Size = new System.Drawing.Size(64, 28);
			this.OkButton.TabIndex = 3;
			this.OkButton.Text = "OK";
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			//
			// CancelCustomButton
			//
			this.CancelCustomButton.Location = new System.Drawing.Point(136, 72);
			this.CancelCustomButton.Name = "CancelCustomButton";
			this.CancelCustomButton.Size = new System.Drawing.Size(64, 28);
			this.CancelCustomButton.TabIndex = 4;
			this.CancelCustomButton.Text = "Cancel";
			this.CancelCustomButton.Click += new System.EventHandler(this.CancelCustomButton_Click);
			//
			// Custom
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(216, 116);
			this.Controls.Add(this.CancelCustomButton);
			this.Controls.Add(this.OkButton);
			this.Controls.Add(this.MinesBox);
			this.Controls.Add(this.WidthBox);
			this.Controls.Add(this.HeightBox);
			this.Controls.Add(this.MinesLabel);
			this.Controls.Add(this.WidthLabel);
			this.Controls.Add(this.HeightLabel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Name = "Custom";
			this.Text = "Custom Field";
			this.Closed += new System.EventHandler(this.Custom_Closed);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// A field that is not a number keeps its current value; the value is then held to min..max.
		/// </summary>
		private static int ReadField(TextBox box,int current,int min,int max)
		{
			int n;
			// TryParse fails on an empty box, on text that isn't a number, and on a value outside
			// int's range; in each case the value passed in as current is used.
			if(!int.TryParse(box.Text,out n)) n = current;
			// Clamps the value to min..max. For example, 100 with a max of 30 gives 30, and 5 with
			// a min of 10 gives 10.
			return Math.Max(min,Math.Min(max,n));
		}

		private void OkButton_Click(object sender, System.EventArgs e)
		{
			// The window lays out 9 to 30 columns and 9 to 24 rows, and MakeMineMap needs a free
			// cell for the first click.
			int c = ReadField(WidthBox,columns,9,30);
			int r = ReadField(HeightBox,rows,9,24);
			// The limit comes from the already clamped c and r. A 30 by 9 board allows 29*8 = 232
			// mines, and 9 by 9 allows 64, which is always at least the minimum of 10.
			int m = ReadField(MinesBox,totalMine,10,(c-1)*(r-1));
			new MineResourceSet("Play.resources").SaveAttribute("Custom",c,r,m,mark);
			Close();
		}

		private void CancelCustomButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void Custom_Closed(object sender, System.EventArgs e)
		{
			// Closed fires after OkButton_Click has saved, so the flag is set last, whichever way
			// the dialog closed.
			new MineResourceSet("Play.resources").SetIsContinue(true);
		}
	}
}
