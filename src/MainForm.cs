/*
 * Runs a minesweeper game window. The constructor reads the saved level settings, loads the cell,
 * digit and face images, and builds the grid logic object mb, the mouse translator ime and two
 * drawing surfaces, then lays out controls sized from the grid. Mouse events on the board go to
 * ime, which raises cell events back to ime_IEvent. Each event calls into mb, which queues cell
 * redraws; DrawGraphics paints them into mf, and the handlers then show mf's image. A win or
 * finished state on mouse up stops the clock and the game, and changing level saves the settings
 * and closes the form so Main opens a new one sized for them.
 */
namespace Minesweeper02
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Threading;

	public class MainForm : System.Windows.Forms.Form
	{
		private BestTime besttime;
		private NewBestTime newbesttime;
		private Custom customform;
		private ContentsHelp contentsform;
		private Aboutus aboutusform;

		public bool IsContinue;

		private string level;
		private int columns;
		private int rows;
		private int itemWidth;
		private int itemHeight;
		private int totalMine;
		/// <summary>
		/// Mirrors the saved mark flag; markmenu_Click toggles it and hands it to mb.
		/// </summary>
		private bool mark;
		/// <summary>
		/// Record time for the current level. It is -1 for Custom, and since time starts at 0,
		/// StopGame's time &lt; bestTimeLevel test can never pass there.
		/// </summary>
		private int bestTimeLevel;
		private string playerLevel;

		private MathBase mb;
		private ImgMouseEventHandler ime;
		/// <summary>
		/// Board surface of columns by rows cells, 16 by 16 pixels each; its Img is what mineform
		/// shows.
		/// </summary>
		private GraphicsItem mf;
		/// <summary>
		/// Three 13 by 23 digit slots in one row, 3 × 13 = 39 pixels wide, matching the 39 by 23
		/// clock and counter boxes.
		/// </summary>
		private GraphicsItem numberform;
		private Image[] arrayMineStatus;
		private Image[] arrayNumber;
		private Image[] arrayFace;
		/// <summary>
		/// Seconds elapsed, raised by one on each tick of the 1000 ms timer.
		/// </summary>
		private int time;
		/// <summary>
		/// Stays false until the first left click of a game, which starts the timer and builds the
		/// mine map.
		/// </summary>
		private bool enabletime;
		/// <summary>
		/// Cleared by StopGame so ime_IEvent ignores cell events until New sets it again.
		/// </summary>
		private bool gamestart;
		private System.Windows.Forms.PictureBox left_top_conner;
		private System.Windows.Forms.PictureBox top_bg;
		private System.Windows.Forms.PictureBox right_top_conner;
		private System.Windows.Forms.PictureBox left_bg_1;
		private System.Windows.Forms.PictureBox bg_1;
		private System.Windows.Forms.PictureBox right_bg_1;
		private System.Windows.Forms.PictureBox middle_left_conner;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox middle_right_conner;
		private System.Windows.Forms.PictureBox left_bg_2;
		private System.Windows.Forms.PictureBox right_bg_2;
		private System.Windows.Forms.PictureBox left_bottom_conner;
		private System.Windows.Forms.PictureBox bottom_bg;
		private System.Windows.Forms.PictureBox right_bottom_conner;
		private System.Windows.Forms.PictureBox face;
		private System.Windows.Forms.PictureBox remainmine;
		private System.Windows.Forms.PictureBox clock;
		private System.Windows.Forms.PictureBox mineform;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem filemenu;
		private System.Windows.Forms.MenuItem beginnermenu;
		private System.Windows.Forms.MenuItem newmenu;
		private System.Windows.Forms.MenuItem space0;
		private System.Windows.Forms.MenuItem intermediatemenu;
		private System.Windows.Forms.MenuItem expertmenu;
		private System.Windows.Forms.MenuItem custommenu;
		private System.Windows.Forms.MenuItem space1;
		private System.Windows.Forms.MenuItem markmenu;
		private System.Windows.Forms.MenuItem space2;
		private System.Windows.Forms.MenuItem besttimemenu;
		private System.Windows.Forms.MenuItem space3;
		private System.Windows.Forms.MenuItem exitmenu;
		private System.Windows.Forms.MenuItem helpmenu;
		private System.Windows.Forms.MenuItem contentmenu;
		private System.Windows.Forms.MenuItem aboutmenu;
		private System.Windows.Forms.MenuItem space4;
		private System.Windows.Forms.Timer timer;
		/// <summary>
		/// Counter image drawn in the constructor so InitializeComponent can assign it to
		/// remainmine.
		/// </summary>
		private Image firstimgremainmine;
		private System.ComponentModel.IContainer components;
		//初始化数据,就是从文件里面读取信息初始化宽度,速度等等.
		private void InitData()
		{
			MineResourceSet mrs = new MineResourceSet("Play.resources");

			// Fields in order: level name, columns, rows, mine count, mark flag, then best time
			// and player for the named levels only.
			string[] gs = mrs.LoadAttributeStartGame();

			this.level = gs[0];
			this.columns = int.Parse(gs[1]);
			this.rows = int.Parse(gs[2]);
			this.totalMine = int.Parse(gs[3]);
			// Any mark value other than 1 leaves marking off.
			if(int.Parse(gs[4]) == 1) this.mark = true;
			else this.mark = false;

			// Custom games have no record fields, so gs[5] and gs[6] are read only for the named
			// levels.
			if(this.level != "Custom")
			{
				this.bestTimeLevel = int.Parse(gs[5]);
				this.playerLevel = gs[6];
			}
			else 
			{
				this.bestTimeLevel = -1;
				this.playerLevel = "";
			}
		}

		private void DrawGraphics()
		{
			DrawQueue dq;
			// Drains every redraw that mb queued during the last call, so nothing stale is left
			// for the next event.
			while(mb.ThisQueue.Count != 0)
			{
				dq = (DrawQueue)mb.ThisQueue.Dequeue();
				DrawItem(dq);
			}
		}

		private void DrawItem(DrawQueue _dq)
		{
			// X and Y are grid cell coordinates, and NImg picks the cell picture from
			// arrayMineStatus.
			mf.DrawItem(this.arrayMineStatus[_dq.NImg],_dq.X,_dq.Y);
		}

		/// <summary>
		/// Draws a value as three digit images into numberform and returns a copy of its image, so
		/// the counter and the clock each keep their own picture. Digits fill from the right: 42
		/// draws 0, 4, 2, and values over 999 keep only their last three digits.
		/// </summary>
		private Image DrawNumber(int n)
		{
			int r = 0;
			if(n>=0)
			{
				for(int i=0;i<3;i++)
				{
					r = n%10;
					numberform.DrawItem(arrayNumber[r],2-i,0);
					n = n/10;
				}
			}
			else //负数的处理.
			{
				// The image at index 10 fills the leftmost slot, and only two digits remain: -5
				// draws it, then 0 and 5.
				numberform.DrawItem(arrayNumber[10],0,0);
				n = Math.Abs(n);
				for(int i=0;i<2;i++)
				{
					r = n%10;
					numberform.DrawItem(arrayNumber[r],2-i,0);
					n = n/10;
				}
			}
			return (Image)this.numberform.Img.Clone();
		}

		private void StopGame()
		{
			// Stops counting and blocks further cell events before the result face is shown.
			enabletime = false;
			timer.Enabled = false;
			gamestart = false;
			// A win redraws the counter from mb and shows face 4; any other end shows face 3.
			if(mb.IsWin)
			{
				remainmine.Image = DrawNumber(mb.RemainMine);
				face.Image = this.arrayFace[4];

				// A faster time than the stored record opens the new-record dialog.
				if(time < this.bestTimeLevel)
				{
					useNewBestTime();
				}
			}
			else face.Image = this.arrayFace[3];
		}

		private void StartNewGame()
		{
			// Unlike newmenu_Click, this rereads the saved settings through InitData before
			// resetting the board.
			enabletime = false;
			time = 0;
			InitData();
			mb.RestartAttributeGame();
			mf.ResetBeginImage(this.arrayMineStatus[9]);
			mineform.Image = mf.Img;
			ime.ResetAttribute();
			clock.Image = DrawNumber(time);
			remainmine.Image = DrawNumber(totalMine);
		}
		private void ResetAttribute(string _level,int _columns,int _rows,int _totalMine)
		{
			MineResourceSet gs = new MineResourceSet("Play.resources");
			// Stores the new size together with the current mark setting.
			gs.SaveAttribute(_level,_columns,_rows,_totalMine,mark);
			gs.SetIsContinue(true);
			// Closing ends Application.Run in Main, which then opens a form built from the saved
			// settings.
			this.Close();

		}
		private void SaveAttribute()
		{
			MineResourceSet gs = new MineResourceSet("Minesweeper.resouces");
			gs.SaveAttribute(level,columns,rows,totalMine,mark);
		}

		private void useBestTime()
		{
			// Shown modally, so the record reload below runs only after the dialog closes.
			besttime = new BestTime();							
			besttime.ShowDialog();
			besttime.Dispose();

			MineResourceSet mrs = new MineResourceSet("Play.resources");
			// Pairs of time and player name: Beginner at 0 and 1, Intermediate at 2 and 3, Expert
			// at 4 and 5. A Custom level matches none and keeps its values.
			string[] bt = mrs.LoadBestTime();

			if(this.level == "Beginner")
			{
				this.bestTimeLevel = int.Parse(bt[0]);
				this.playerLevel = bt[1];
			}
					
			if(this.level == "Intermediate")
			{
				this.bestTimeLevel = int.Parse(bt[2]);
				this.playerLevel = bt[3];
			}

			if(this.level == "Expert")
			{
				this.bestTimeLevel = int.Parse(bt[4]);
				this.playerLevel = bt[5];
			}
					
		}

		private void useNewBestTime()
		{
			newbesttime = new NewBestTime(level,time,this.playerLevel);
			newbesttime.ShowDialog();
			newbesttime.Dispose();
			
			// Reloads the records so later comparisons use the time just saved.
			useBestTime();
		}

		public MainForm()
		{
			IsContinue = true;
			
			// Settings must be read first, because every object below is sized from columns, rows
			// and totalMine.
			InitData();
			
			//加载游戏资源.-------------------------
			MineResourceSet mrs = new MineResourceSet("Minesweeper.resources");
			arrayMineStatus = mrs.GetMineStatus();
			arrayNumber = mrs.GetNumber();
			arrayFace = mrs.GetFace();

			time = 0;
			gamestart = true;
			enabletime = false;
			itemHeight = 16;
			itemWidth = 16;

			// ime turns raw mouse events over the board into cell events; its IEvent is wired to
			// ime_IEvent in InitializeComponent.
			ime = new ImgMouseEventHandler(columns,rows,itemWidth,itemHeight);

			mb = new MathBase(columns,rows,totalMine);
			mb.Mark = mark;

			mf = new GraphicsItem(this.arrayMineStatus[9],columns,rows,itemWidth,itemHeight);
			numberform = new GraphicsItem(this.arrayNumber[0],3,1,13,23);
			
			// numberform must exist before DrawNumber is called here.
			firstimgremainmine = DrawNumber(totalMine);
			
			// Runs last, since the layout uses columns, rows, mf.Img, firstimgremainmine and ime.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			int formWidth = itemWidth*columns;
			int formHeight = itemHeight*rows;

			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			this.left_top_conner = new System.Windows.Forms.PictureBox();
			this.top_bg = new System.Windows.Forms.PictureBox();
			this.right_top_conner = new System.Windows.Forms.PictureBox();
			this.left_bg_1 = new System.Windows.Forms.PictureBox();
			this.bg_1 = new System.Windows.Forms.PictureBox();
			this.right_bg_1 = new System.Windows.Forms.PictureBox();
			this.middle_left_conner = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.middle_right_conner = new System.Windows.Forms.PictureBox();
			this.left_bg_2 = new System.Windows.Forms.PictureBox();
			this.right_bg_2 = new System.Windows.Forms.PictureBox();
			this.left_bottom_conner = new System.Windows.Forms.PictureBox();
			this.bottom_bg = new System.Windows.Forms.PictureBox();
			this.right_bottom_conner = new System.Windows.Forms.PictureBox();
			this.face = new System.Windows.Forms.PictureBox();
			this.remainmine = new System.Windows.Forms.PictureBox();
			this.clock = new System.Windows.Forms.PictureBox();
			this.mineform = new System.Windows.Forms.PictureBox();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.filemenu = new System.Windows.Forms.MenuItem();
			this.beginnermenu = new System.Windows.Forms.MenuItem();
			this.newmenu = new System.Windows.Forms.MenuItem();
			this.space0 = new System.Windows.Forms.MenuItem();
			this.intermediatemenu = new System.Windows.Forms.MenuItem();
			this.expertmenu = new System.Windows.Forms.MenuItem();
			this.custommenu = new System.Windows.Forms.MenuItem();
			this.space1 = new System.Windows.Forms.MenuItem();
			this.markmenu = new System.Windows.Forms.MenuItem();
			this.space2 = new System.Windows.Forms.MenuItem();
			this.besttimemenu = new System.Windows.Forms.MenuItem();
			this.space3 = new System.Windows.Forms.MenuItem();
			this.exitmenu = new System.Windows.Forms.MenuItem();
			this.helpmenu = new System.Windows.Forms.MenuItem();
			this.contentmenu = new System.Windows.Forms.MenuItem();
			this.aboutmenu = new System.Windows.Forms.MenuItem();
			this.space4 = new System.Windows.Forms.MenuItem();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// left_top_conner
			// 
			this.left_top_conner.Image = ((System.Drawing.Image)(resources.GetObject("left_top_conner.Image")));
			this.left_top_conner.Location = new System.Drawing.Point(0, 0);
			this.left_top_conner.Name = "left_top_conner";
			this.left_top_conner.Size = new System.Drawing.Size(11, 12);
			this.left_top_conner.TabIndex = 0;
			this.left_top_conner.TabStop = false;
			// 
			// top_bg
			// 
			this.top_bg.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("top_bg.BackgroundImage")));
			this.top_bg.Location = new System.Drawing.Point(11, 0);
			this.top_bg.Name = "top_bg";
			this.top_bg.Size = new System.Drawing.Size(formWidth, 12);
			this.top_bg.TabIndex = 1;
			this.top_bg.TabStop = false;
			// 
			// right_top_conner
			// 
			this.right_top_conner.Image = ((System.Drawing.Image)(resources.GetObject("right_top_conner.Image")));
			this.right_top_conner.Location = new System.Drawing.Point(formWidth + 11, 0);
			this.right_top_conner.Name = "right_top_conner";
			this.right_top_conner.Size = new System.Drawing.Size(7, 12);
			this.right_top_conner.TabIndex = 2;
			this.right_top_conner.TabStop = false;
			// 
			// left_bg_1
			// 
			this.left_bg_1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("left_bg_1.BackgroundImage")));
			this.left_bg_1.Location = new System.Drawing.Point(0, 12);
			this.left_bg_1.Name = "left_bg_1";
			this.left_bg_1.Size = new System.Drawing.Size(11, 36);
			this.left_bg_1.TabIndex = 3;
			this.left_bg_1.TabStop = false;
			// 
			// bg_1
			// 
			this.bg_1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bg_1.BackgroundImage")));
			this.bg_1.Location = new System.Drawing.Point(11, 12);
			this.bg_1.Name = "bg_1";
			this.bg_1.Size = new System.Drawing.Size(formWidth, 36);
			this.bg_1.TabIndex = 4;
			this.bg_1.TabStop = false;
			// 
			// right_bg_1
			// 
			this.right_bg_1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("right_bg_1.BackgroundImage")));
			this.right_bg_1.Location = new System.Drawing.Point(formWidth + 11, 12);
			this.right_bg_1.Name = "right_bg_1";
			this.right_bg_1.Size = new System.Drawing.Size(7, 36);
			this.right_bg_1.TabIndex = 5;
			this.right_bg_1.TabStop = false;
			// 
			// middle_left_conner
			// 
			this.middle_left_conner.Image = ((System.Drawing.Image)(resources.GetObject("middle_left_conner.Image")));
			this.middle_left_conner.Location = new System.Drawing.Point(0, 48);
			this.middle_left_conner.Name = "middle_left_conner";
			this.middle_left_conner.Size = new System.Drawing.Size(11, 11);
			this.middle_left_conner.TabIndex = 6;
			this.middle_left_conner.TabStop = false;
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
			this.pictureBox1.Location = new System.Drawing.Point(11, 48);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(formWidth, 11);
			this.pictureBox1.TabIndex = 7;
			this.pictureBox1.TabStop = false;
			// 
			// middle_right_conner
			// 
			this.middle_right_conner.Image = ((System.Drawing.Image)(resources.GetObject("middle_right_conner.Image")));
			this.middle_right_conner.Location = new System.Drawing.Point(formWidth + 11, 48);
			this.middle_right_conner.Name = "middle_right_conner";
			this.middle_right_conner.Size = new System.Drawing.Size(7, 11);
			this.middle_right_conner.TabIndex = 8;
			this.middle_right_conner.TabStop = false;
			// 
			// left_bg_2
			// 
			this.left_bg_2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("left_bg_2.BackgroundImage")));
			this.left_bg_2.Location = new System.Drawing.Point(0, 59);
			this.left_bg_2.Name = "left_bg_2";
			this.left_bg_2.Size = new System.Drawing.Size(11, formHeight);
			this.left_bg_2.TabIndex = 9;
			this.left_bg_2.TabStop = false;
			// 
			// right_bg_2
			// 
			this.right_bg_2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("right_bg_2.BackgroundImage")));
			this.right_bg_2.Location = new System.Drawing.Point(formWidth + 11, 59);
			this.right_bg_2.Name = "right_bg_2";
			this.right_bg_2.Size = new System.Drawing.Size(7, formHeight);
			this.right_bg_2.TabIndex = 10;
			this.right_bg_2.TabStop = false;
			// 
			// left_bottom_conner
			// 
			this.left_bottom_conner.Image = ((System.Drawing.Image)(resources.GetObject("left_bottom_conner.Image")));
			this.left_bottom_conner.Location = new System.Drawing.Point(0, formHeight + 59);
			this.left_bottom_conner.Name = "left_bottom_conner";
			this.left_bottom_conner.Size = new System.Drawing.Size(12, 8);
			this.left_bottom_conner.TabIndex = 11;
			this.left_bottom_conner.TabStop = false;
			// 
			// bottom_bg
			// 
			this.bottom_bg.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bottom_bg.BackgroundImage")));
			this.bottom_bg.Location = new System.Drawing.Point(12, formHeight + 59);
			this.bottom_bg.Name = "bottom_bg";
			this.bottom_bg.Size = new System.Drawing.Size(formWidth - 1, 8);
			this.bottom_bg.TabIndex = 12;
			this.bottom_bg.TabStop = false;
			// 
			// right_bottom_conner
			// 
			this.right_bottom_conner.Image = ((System.Drawing.Image)(resources.GetObject("right_bottom_conner.Image")));
			this.right_bottom_conner.Location = new System.Drawing.Point(formWidth + 11, formHeight + 59);
			this.right_bottom_conner.Name = "right_bottom_conner";
			this.right_bottom_conner.Size = new System.Drawing.Size(7, 8);
			this.right_bottom_conner.TabIndex = 13;
			this.right_bottom_conner.TabStop = false;
			// 
			// face
			// 
			this.face.Image = ((System.Drawing.Image)(resources.GetObject("face.Image")));
			this.face.Location = new System.Drawing.Point(formWidth/2-1, 18);
			this.face.Name = "face";
			this.face.Size = new System.Drawing.Size(24, 24);
			this.face.TabIndex = 14;
			this.face.TabStop = false;
			this.face.Click += new System.EventHandler(this.newmenu_Click);
			this.face.MouseUp += new System.Windows.Forms.MouseEventHandler(this.face_mouseup);
			this.face.MouseDown += new System.Windows.Forms.MouseEventHandler(this.face_mousedown);
			// 
			// remainmine
			// 
			this.remainmine.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("remainmine.BackgroundImage")));
			this.remainmine.Image = this.firstimgremainmine;
			this.remainmine.Location = new System.Drawing.Point(18, 18);
			this.remainmine.Name = "remainmine";
			this.remainmine.Size = new System.Drawing.Size(39, 23);
			this.remainmine.TabIndex = 15;
			this.remainmine.TabStop = false;
			// 
			// clock
			// 
			this.clock.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("clock.BackgroundImage")));
			this.clock.Image = this.DrawNumber(0);
			this.clock.Location = new System.Drawing.Point(formWidth - 35, 18);
			this.clock.Name = "clock";
			this.clock.Size = new System.Drawing.Size(39, 23);
			this.clock.TabIndex = 16;
			this.clock.TabStop = false;
			// 
			// mineform
			// 
			this.mineform.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("mineform.BackgroundImage")));
			this.mineform.Image = this.mf.Img;
			this.mineform.Location = new System.Drawing.Point(11, 59);
			this.mineform.Name = "mineform";
			this.mineform.Size = new System.Drawing.Size(formWidth, formHeight);
			this.mineform.TabIndex = 17;
			this.mineform.TabStop = false;
			this.mineform.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mineform_mouseup);
			this.mineform.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mineform_mousemove);
			this.mineform.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mineform_mousedown);
			// 
			// ime
			// 
			this.ime.IEvent += new ImgMouseEventHandler.ImgEventHandler(this.ime_IEvent);
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.filemenu,
																					  this.helpmenu});
			// 
			// filemenu
			// 
			this.filemenu.Index = 0;
			this.filemenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.newmenu,
																					 this.space0,
																					 this.beginnermenu,
																					 this.intermediatemenu,
																					 this.expertmenu,
																					 this.custommenu,
																					 this.space1,
																					 this.markmenu,
																					 this.space2,
																					 this.besttimemenu,
																					 this.space3,
																					 this.exitmenu});
			this.filemenu.Text = "&File";
			// 
			// beginnermenu
			// 
			this.beginnermenu.Index = 2;
			this.beginnermenu.ShowShortcut = false;
			this.beginnermenu.Checked = (this.level == "Beginner");
			this.beginnermenu.Text = "Beginner";
			this.beginnermenu.Click += new System.EventHandler(this.beginnermenu_Click);
			// 
			// newmenu
			// 
			this.newmenu.Index = 0;
			this.newmenu.Shortcut = System.Windows.Forms.Shortcut.F2;
			this.newmenu.Text = "New";
			this.newmenu.Click += new System.EventHandler(this.newmenu_Click);
			// 
			// space0
			// 
			this.space0.Index = 1;
			this.space0.Text = "-";
			// 
			// intermediatemenu
			// 
			this.intermediatemenu.Index = 3;
			this.intermediatemenu.Text = "Intermediate";
			this.intermediatemenu.Checked = (this.level  == "Intermediate");
			this.intermediatemenu.Click += new System.EventHandler(this.intermediatemenu_Click);
			// 
			// expertmenu
			// 
			this.expertmenu.Index = 4;
			this.expertmenu.Text = "Expert";
			this.expertmenu.Checked = (this.level == "Expert");
			this.expertmenu.Click += new System.EventHandler(this.expertmenu_Click);
			// 
			// custommenu
			// 
			this.custommenu.Index = 5;
			this.custommenu.Text = "Custom..";
			this.custommenu.Checked = (this.level == "Custom");
			this.custommenu.Click += new System.EventHandler(this.custommenu_Click);
			// 
			// space1
			// 
			this.space1.Index = 6;
			this.space1.Text = "-";
			// 
			// markmenu
			// 
			this.markmenu.Index = 7;
			this.markmenu.Checked = mark;
			this.markmenu.Text = "Mark(?)";
			this.markmenu.Click += new System.EventHandler(this.markmenu_Click);
			// 
			// space2
			// 
			this.space2.Index = 8;
			this.space2.Text = "-";
			// 
			// besttimemenu
			// 
			this.besttimemenu.Index = 9;
			this.besttimemenu.Text = "Best Time";
			this.besttimemenu.Click += new System.EventHandler(this.besttimemenu_Click);
			// 
			// space3
			// 
			this.space3.Index = 10;
			this.space3.Text = "-";
			// 
			// exitmenu
			// 
			this.exitmenu.Index = 11;
			this.exitmenu.Shortcut = System.Windows.Forms.Shortcut.AltF4;
			this.exitmenu.Text = "E&xit";
			this.exitmenu.Click += new System.EventHandler(this.exitmenu_Click);
			// 
			// helpmenu
			// 
			this.helpmenu.Index = 1;
			this.helpmenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.contentmenu,
																					 this.space4,
																					 this.aboutmenu});
			this.helpmenu.Text = "Help";
			// 
			// contentmenu
			// 
			this.contentmenu.Index = 0;
			this.contentmenu.Shortcut = System.Windows.Forms.Shortcut.F1;
			this.contentmenu.Text = "Contents";
			this.contentmenu.Click += new System.EventHandler(this.contentmenu_Click);
			// 
			// aboutmenu
			// 
			this.aboutmenu.Index = 2;
			this.aboutmenu.Text = "About me";
			this.aboutmenu.Click += new System.EventHandler(this.aboutmenu_Click);
			// 
			// space4
			// 
			this.space4.Index = 1;
			this.space4.Text = "-";
			// 
			// timer
			// 
			this.timer.Interval = 1000;
			this.timer.Enabled = false;
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(formWidth + 25, formHeight + 120);
			this.MaximumSize = new System.Drawing.Size(formWidth + 25, formHeight + 120);
			this.MinimumSize = new System.Drawing.Size(formWidth + 25, formHeight + 120);
			this.MaximizeBox = false;
			this.Controls.Add(this.mineform);
			this.Controls.Add(this.clock);
			this.Controls.Add(this.remainmine);
			this.Controls.Add(this.face);
			this.Controls.Add(this.right_bottom_conner);
			this.Controls.Add(this.bottom_bg);
			this.Controls.Add(this.left_bottom_conner);
			this.Controls.Add(this.right_bg_2);
			this.Controls.Add(this.left_bg_2);
			this.Controls.Add(this.middle_right_conner);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.middle_left_conner);
			this.Controls.Add(this.right_bg_1);
			this.Controls.Add(this.bg_1);
			this.Controls.Add(this.left_bg_1);
			this.Controls.Add(this.right_top_conner);
			this.Controls.Add(this.top_bg);
			this.Controls.Add(this.left_top_conner);
			this.Menu = this.mainMenu1;
			this.Name = "MainForm";
			this.Text = "Minesweeper";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		static void Main() 
		{
			MineResourceSet mrs = new MineResourceSet("Play.resources");
			MainForm mf = new MainForm();
			Application.Run(mf);
			// ResetAttribute sets the continue flag before closing a form. The loop clears it and
			// opens a fresh form, and exiting without that flag ends the program.
			while(mrs.IsContinue())
			{
				mrs.SetIsContinue(false);
				mf = new MainForm();
				Application.Run(mf);
			}
		}

		//这是我自定义的事件委托啊,用于接收响应矩阵按钮事件的.
		//而且调用了数学逻辑类,用于计算和判断,游戏是否结束.
		private void ime_IEvent(object sender, ImgEventArgs iea)
		{
			// After StopGame, cell events are dropped until a new game sets gamestart.
			if(gamestart)
			{
				switch(iea.Event)
				{
					case	EventList.LeftDown:
						mb.LeftDown(iea.X,iea.Y);
						DrawGraphics();
						break;
					case	EventList.BothDown:
						mb.BothDown(iea.X,iea.Y);
						DrawGraphics();
						break;
					case	EventList.LeftMove:
						mb.LeftMove(iea.X,iea.Y);
						DrawGraphics();
						break;
					case	EventList.BothMove:
						mb.BothMove(iea.X,iea.Y);
						DrawGraphics();
						break;
					case	EventList.LeftOut:
						mb.LeftOut(iea.X,iea.Y);
						DrawGraphics();
						break;
					case	EventList.BothOut:
						mb.BothOut(iea.X,iea.Y);
						DrawGraphics();
						break;
					case	EventList.LeftClick:
						// On the first left click the timer starts, and the mine map is built only
						// now, with the clicked cell passed in.
						if(!enabletime)
						{
							enabletime = true;
							timer.Enabled = true;
							// Cells are numbered row by row: with 9 columns, cell X = 2, Y = 3
							// gives 3 × 9 + 2 = 29.
							mb.MakeMineMap(iea.Y*columns+iea.X);
							mb.LeftClick(iea.X,iea.Y);
							DrawGraphics();
						}
						else
						{
							mb.LeftClick(iea.X,iea.Y);
							// Finished is handled before Win, and both run before the queued
							// redraws are painted.
							if(mb.IsFinished) mb.Finished();
							if(mb.IsWin)
							{
								mb.Win();
							}
							DrawGraphics();
						}
						break;
					case	EventList.BothClick:
						// A click with both buttons reveals through mb and is checked for an end
						// of game like a left click.
						mb.BothClick(iea.X,iea.Y);
						if(mb.IsFinished) mb.Finished();
						if(mb.IsWin) 
						{
							mb.Win();
						}
						DrawGraphics();
						break;
					case	EventList.RightClick:
						mb.RightClick(iea.X,iea.Y);
						DrawGraphics();
						break;
				}
			}

		}


		/// <summary>
		/// Starts over with the current size and mine count, without rereading the saved settings.
		/// </summary>
		private void newmenu_Click(object sender, System.EventArgs e)
		{
			gamestart = true;
			enabletime = false;
			timer.Enabled = false;
			
			mb.RestartAttributeGame();
			mf.ResetBeginImage(this.arrayMineStatus[9]);
			mineform.Image = mf.Img;
			remainmine.Image = this.DrawNumber(this.totalMine);
			time = 0;
			clock.Image = DrawNumber(time);
			face.Image = this.arrayFace[0];
		}

		private void beginnermenu_Click(object sender, System.EventArgs e)
		{
			MineResourceSet mrs = new MineResourceSet("Minesweeper.resources");
			// LoadGameLevel returns columns, rows and mine count as strings, in the order
			// ResetAttribute takes them.
			string[] bgr = mrs.LoadGameLevel("Beginner");
			ResetAttribute("Beginner",int.Parse(bgr[0]),int.Parse(bgr[1]),int.Parse(bgr[2]));
			beginnermenu.Checked=true;
		}

		private void intermediatemenu_Click(object sender, System.EventArgs e)
		{
			MineResourceSet mrs = new MineResourceSet("Minesweeper.resources");
			string[] imd = mrs.LoadGameLevel("Intermediate");
			ResetAttribute("Intermediate",int.Parse(imd[0]),int.Parse(imd[1]),int.Parse(imd[2]));
			intermediatemenu.Checked = true;
		}

		private void expertmenu_Click(object sender, System.EventArgs e)
		{
			MineResourceSet mrs = new MineResourceSet("Minesweeper.resources");
			string[] epr = mrs.LoadGameLevel("Expert");
			ResetAttribute("Expert",int.Parse(epr[0]),int.Parse(epr[1]),int.Parse(epr[2]));
			expertmenu.Checked = true;
		}

		private void custommenu_Click(object sender, System.EventArgs e)
		{
			// The dialog starts from the current values, and this form closes once it returns.
			customform = new Custom(columns,rows,totalMine,mark);
			customform.ShowDialog();
			this.Close();
		}

		private void markmenu_Click(object sender, System.EventArgs e)
		{
			// Takes effect on the running game through mb.Mark, with no restart.
			mark = !mark;
			mb.Mark = mark;
			markmenu.Checked = mark;
		}

		private void besttimemenu_Click(object sender, System.EventArgs e)
		{
			useBestTime();
		}

		private void exitmenu_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void contentmenu_Click(object sender, System.EventArgs e)
		{
			contentsform = new ContentsHelp();
			// Each help window runs its dialog on its own new thread, so the game window stays
			// usable while it is open; a background thread doesn't keep the program alive after it.
			ThreadStart ts = new ThreadStart(contentsform.Screendialog);
			Thread t = new Thread(ts);
			t.IsBackground = true;
			t.Start();
		}

		private void aboutmenu_Click(object sender, System.EventArgs e)
		{
			aboutusform = new Aboutus();
			ThreadStart ts = new ThreadStart(aboutusform.Screendialog);
			Thread t = new Thread(ts);
			t.IsBackground = true;
			t.Start();
		} 

		private void timer_Tick(object sender, System.EventArgs e)
		{
			// Each tick adds one second to the clock.
			time++;
			// DrawNumber redraws numberform, and the clock takes the copy that it returns.
			clock.Image = DrawNumber(time);
		}

		private void face_mousedown(object sender, System.Windows.Forms.MouseEventArgs e)
		{			
			// Shows the pressed face while the button is held on it.
			face.Image = this.arrayFace[2];
		}
		private void face_mouseup(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// After a game ends, the result face stays.
			if(gamestart) face.Image = this.arrayFace[0];
		}

		private void mineform_mousedown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//调用ImgMouseEventHandler类对象ime的事件接收方法.
			if(gamestart) face.Image = this.arrayFace[1];
			// ime may raise cell events during this call, so the counter and board are refreshed
			// after it.
			ime.MouseDown(sender,e);
			remainmine.Image = DrawNumber(mb.RemainMine);//实时显示剩余的雷数.同步更新.
			mineform.Image = mf.Img;//更新图象显示
		}

		private void mineform_mousemove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Dragging a pressed button updates cell highlights through ime; the new board image
			// is shown after it.
			ime.MouseMove(sender,e);
			mineform.Image = mf.Img;
		}

		private void mineform_mouseup(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(gamestart) face.Image = this.arrayFace[0];
			ime.MouseUp(sender,e);
			mineform.Image = mf.Img;
			// Checked on mouse up because wins and losses come from click events raised inside
			// ime.MouseUp.
			if(mb.IsWin || mb.IsFinished) 
			{
				StopGame();			
			}
		}
	}
}
