/*
 * Borderless dialog, centred on its parent, that names the level and prefills a text box with the
 * previous player name. On Ok it stores the time and the typed name as that level's best record in
 * Play.resources, then closes.
 */
namespace Minesweeper02
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

  public class NewBestTime : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Label DescriptionLabel;
        private System.Windows.Forms.TextBox PlayerName;
        private System.Windows.Forms.Button OkButton;

        private string level; 
        /// <summary>
        /// Kept as an int and saved as its decimal string.
        /// </summary>
        private int time;
        private string lastplayername;
        
		/// <summary>
		/// Gerekli tasarımcı değişkeni.
		/// </summary>
		private System.ComponentModel.Container components = null;

		
		/// <summary>
		/// The fields must be set before InitializeComponent, because that method reads level and
		/// lastplayername into the label and text box text.
		/// </summary>
		public NewBestTime(string _level,int _time,string _lastplayername)
		{
            level = _level;
            time = _time;
            lastplayername = _lastplayername;

			//
			// Windows Form Tasarımcısı desteği için gerekli
			//
			InitializeComponent();
		}

		/// <summary>
		/// Kullanılan tüm kaynakları temizleyin.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit dispose releases the designer container; the base call runs in both
			// cases.
			if( disposing )
				if (components != null) 
					components.Dispose();		

            base.Dispose( disposing );
        }

		#region Windows Form Tasarımcısı kütüphanesi otomatik üretimli kod

		/// <summary>
		/// Tasarımcı desteği için gerekli metot - bu metodun 
		/// içeriğini kod düzenleyici ile değiştirmeyin.
		/// 
		/// </summary>
		private void InitializeComponent()
		{
			this.DescriptionLabel = new System.Windows.Forms.Label();
			this.PlayerName = new System.Windows.Forms.TextBox();
			this.OkButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// DescriptionLabel
			// 
			this.DescriptionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.DescriptionLabel.Location = new System.Drawing.Point(16, 16);
			this.DescriptionLabel.Name = "DescriptionLabel";
			this.DescriptionLabel.Size = new System.Drawing.Size(152, 120);
			this.DescriptionLabel.TabIndex = 0;
			this.DescriptionLabel.Text = "You have the fastest Time in "+level +" Level  Please Enter your name";
			this.DescriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// PlayerName
			// 
			this.PlayerName.Location = new System.Drawing.Point(24, 144);
			this.PlayerName.Name = "PlayerName";
			this.PlayerName.Size = new System.Drawing.Size(136, 20);
			this.PlayerName.TabIndex = 1;
			this.PlayerName.Text = lastplayername;
			// 
			// OkButton
			// 
  			this.OkButton.Location = new System.Drawing.Point(56, 176);
			this.OkButton.Name = "OkButton";
			this.OkButton.TabIndex = 2;
			this.OkButton.Text = "Ok";
			this.OkButton.Size = new Size(72, 32);		
		    this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			// 
			// NewBestTime
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ClientSize = new System.Drawing.Size(176, 224);
			this.Controls.Add(this.OkButton);
			this.Controls.Add(this.PlayerName);
			this.Controls.Add(this.DescriptionLabel);
			this.FormBorderStyle = FormBorderStyle.None;
			this.Name = "NewBestTime";
			this.Text = "NewBestTime";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Each click opens a new MineResourceSet on Play.resources. SaveBestTime reloads the other
		/// entries first, so only this level's time and name change.
		/// </summary>
		private void OkButton_Click (object sender, System.EventArgs e)
        {
            MineResourceSet set = new MineResourceSet("Play.resources");
         
            set.SaveBestTime(level,time.ToString(),PlayerName.Text);

            Close();
        }

    }
}
