/*
 * An about window with one label and an OK button. Screendialog shows it with Application.Run, and
 * OkButton_Click closes it, which ends that loop and lets Screendialog return.
 */
namespace Minesweeper02
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// The about window. MainForm runs Screendialog on a thread of its own.
	/// </summary>
	public class Aboutus : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label NameLabel;
		private System.Windows.Forms.Button OkButton;

		private System.ComponentModel.Container components = null;

		public Aboutus()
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
			this.NameLabel = new System.Windows.Forms.Label();
			this.OkButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// NameLabel
			//
			this.NameLabel.Location = new System.Drawing.Point(16, 16);
			this.NameLabel.Name = "NameLabel";
			this.NameLabel.Size = new System.Drawing.Size(176, 40);
			this.NameLabel.TabIndex = 0;
			this.NameLabel.Text = "Minesweeper";
			this.NameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// OkButton
			//
			this.OkButton.Location = new System.Drawing.Point(68, 64);
			this.OkButton.Name = "OkButton";
			this.OkButton.Size = new System.Drawing.Size(72, 28);
			this.OkButton.TabIndex = 1;
			this.OkButton.Text = "OK";
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			//
			// Aboutus
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(208, 108);
			this.Controls.Add(this.OkButton);
			this.Controls.Add(this.NameLabel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Aboutus";
			this.Text = "About Minesweeper";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Runs the window with a message loop of this thread's own, so the game window stays usable.
		/// </summary>
		public void Screendialog()
		{
			// Blocks the calling thread until this form is closed, by the OK button or the title
			// bar.
			Application.Run(this);
		}

		private void OkButton_Click(object sender, System.EventArgs e)
		{
			// Closing this form ends the message loop that Screendialog started.
			Close();
		}
	}
}
