/*
 * Shows a dialog with the best time and player name for the Beginner, Intermediate and Expert
 * levels. It fills three labels from the six strings LoadBestTime returns, read as time and name
 * pairs in that level order. Reset writes the defaults and then reads the file again, so the
 * labels show what was stored.
 */
namespace Minesweeper02
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Shows each level's best time and its player from Play.resources; Reset sets them all back to
	/// 999 and Anonymous.
	/// </summary>
	public class BestTime : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label BeginnerLabel;
		private System.Windows.Forms.Label IntermediateLabel;
		private System.Windows.Forms.Label ExpertLabel;
		private System.Windows.Forms.Button ResetButton;
		private System.Windows.Forms.Button OkButton;

		private System.ComponentModel.Container components = null;

		public BestTime()
		{
			InitializeComponent();
			// This must follow InitializeComponent, because the labels don't exist before it runs.
			ShowBestTime();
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
			this.BeginnerLabel = new System.Windows.Forms.Label();
			this.IntermediateLabel = new System.Windows.Forms.Label();
			this.ExpertLabel = new System.Windows.Forms.Label();
			this.ResetButton = new System.Windows.Forms.Button();
			this.OkButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// BeginnerLabel
			//
			this.BeginnerLabel.Location = new System.Drawing.Point(16, 16);
			this.BeginnerLabel.Name = "BeginnerLabel";
			this.BeginnerLabel.Size = new System.Drawing.Size(280, 20);
			this.BeginnerLabel.TabIndex = 0;
			//
			// IntermediateLabel
			//
			this.IntermediateLabel.Location = new System.Drawing.Point(16, 40);
			this.IntermediateLabel.Name = "IntermediateLabel";
			this.IntermediateLabel.Size = new System.Drawing.Size(280, 20);
			this.IntermediateLabel.TabIndex = 1;
			//
			// ExpertLabel
			//
			this.ExpertLabel.Location = new System.Drawing.Point(16, 64);
			this.ExpertLabel.Name = "ExpertLabel";
			this.ExpertLabel.Size = new System.Drawing.Size(280, 20);
			this.ExpertLabel.TabIndex = 2;
			//
			// ResetButton
			//
			this.ResetButton.Location = new System.Drawing.Point(40, 96);
			this.ResetButton.Name = "ResetButton";
			this.ResetButton.Size = new System.Drawing.Size(96, 28);
			this.ResetButton.TabIndex = 3;
			this.ResetButton.Text = "Reset Scores";
			this.ResetButton.Click += new System.EventHandler(this.ResetButton_Click);
			//
			// OkButton
			//
			this.OkButton.Location = new System.Drawing.Point(176, 96);
			this.OkButton.Name = "OkButton";
			this.OkButton.Size = new System.Drawing.Size(96, 28);
			this.OkButton.TabIndex = 4;
			this.OkButton.Text = "OK";
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			//
			// BestTime
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(312, 140);
			this.Controls.Add(this.OkButton);
			this.Controls.Add(this.ResetButton);
			this.Controls.Add(this.ExpertLabel);
			this.Controls.Add(this.IntermediateLabel);
			this.Controls.Add(this.BeginnerLabel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Name = "BestTime";
			this.Text = "Fastest Mine Sweepers";
			this.ResumeLayout(false);

		}
		#endregion

		private void ShowBestTime()
		{
			// Each call opens Play.resources again, so the labels show the records as they are at
			// the moment of the call.
			string[] bt = new MineResourceSet("Play.resources").LoadBestTime();
			BeginnerLabel.Text = "Beginner:        " + bt[0] + " seconds    " + bt[1];
			IntermediateLabel.Text = "Intermediate:   " + bt[2] + " seconds    " + bt[3];
			ExpertLabel.Text = "Expert:            " + bt[4] + " seconds    " + bt[5];
		}

		private void ResetButton_Click(object sender, System.EventArgs e)
		{
			new MineResourceSet("Play.resources").ResetDefaultBestTime();
			// Reloads the records so the labels drop the old times and show the reset values.
			ShowBestTime();
		}

		private void OkButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
