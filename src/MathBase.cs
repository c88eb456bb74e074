namespace Minesweeper02
{
	using System;
	using System.Collections;
	using System.Collections.Generic;

	/// <summary>
	/// The game's rules. Cells are kept at index y*columns+x; each change of a cell's picture is
	/// queued in ThisQueue as a DrawQueue whose NImg indexes arrayMineStatus: 0 to 8 opened with
	/// that many mines around (0 is also the pressed look), 9 covered, 10 flag, 11 '?', 12 the mine
	/// that was hit, 13 a flag with no mine, 14 a mine that was not flagged.
	/// </summary>
	public class MathBase
	{
		private const int Covered = 9;
		private const int Flag = 10;
		private const int Question = 11;

		/// <summary>
		/// Whether a right click on a flag goes on to '?' before the cell is covered again.
		/// </summary>
		public bool Mark;
		public Queue ThisQueue = new Queue();
		public int RemainMine;
		public bool IsWin;
		public bool IsFinished;

		private int columns;
		private int rows;
		private int totalMine;
		private StatusMine[] cells;
		private int opened;
		private int hit;
		private List<int> pressed = new List<int>();
		private Random random = new Random();

		public MathBase(int _columns,int _rows,int _totalMine)
		{
			columns = _columns;
			rows = _rows;
			totalMine = _totalMine;
			RestartAttributeGame();
		}

		/// <summary>
		/// Covers every cell with no mine; the board picture is redrawn by the caller.
		/// </summary>
		public void RestartAttributeGame()
		{
			cells = new StatusMine[columns*rows];
			for(int i=0;i<cells.Length;i++) cells[i].Status = Covered;
			RemainMine = totalMine;
			IsWin = false;
			IsFinished = false;
			opened = 0;
			hit = -1;
			pressed.Clear();
			ThisQueue.Clear();
		}

		/// <summary>
		/// Lays the mines on cells other than first, then counts them around every cell. Flags set
		/// before the first click stay.
		/// </summary>
		public void MakeMineMap(int first)
		{
			List<int> free = new List<int>();
			for(int i=0;i<cells.Length;i++) if(i != first) free.Add(i);
			for(int n=0;n<totalMine;n++)
			{
				int k = random.Next(free.Count);
				cells[free[k]].IsMine = true;
				free.RemoveAt(k);
			}
			for(int i=0;i<cells.Length;i++)
			{
				int mines = 0, flags = 0;
				foreach(int j in Around(i))
				{
					if(cells[j].IsMine) mines++;
					if(cells[j].Status == Flag) flags++;
				}
				cells[i].NearMine = mines;
				cells[i].NearMineRemain = mines - flags;
			}
		}

		private List<int> Around(int i)
		{
			List<int> around = new List<int>();
			int x = i%columns, y = i/columns;
			for(int ny=y-1;ny<=y+1;ny++)
				for(int nx=x-1;nx<=x+1;nx++)
					if(nx>=0 && ny>=0 && nx<columns && ny<rows && (nx!=x || ny!=y)) around.Add(ny*columns+nx);
			return around;
		}

		private void Draw(int i,int img)
		{
			DrawQueue dq = new DrawQueue();
			dq.Init(i%columns,i/columns,img);
			ThisQueue.Enqueue(dq);
		}

		private void SetStatus(int i,int status)
		{
			cells[i].Status = status;
			Draw(i,status);
		}

		/// <summary>
		/// Whether cell i is still covered, with or without '?': it can be pressed and opened.
		/// </summary>
		private bool Closed(int i)
		{
			return cells[i].Status == Covered || cells[i].Status == Question;
		}

		private void Press(int x,int y,bool both)
		{
			Lift();
			int i = y*columns+x;
			List<int> press = both ? Around(i) : new List<int>();
			press.Add(i);
			foreach(int j in press)
			{
				if(!Closed(j)) continue;
				pressed.Add(j);
				Draw(j,0);
			}
		}

		private void Lift()
		{
			foreach(int j in pressed) Draw(j,cells[j].Status);
			pressed.Clear();
		}

		public void LeftDown(int x,int y) { Press(x,y,false); }
		public void LeftMove(int x,int y) { Press(x,y,false); }
		public void LeftOut(int x,int y) { Lift(); }
		public void BothDown(int x,int y) { Press(x,y,true); }
		public void BothMove(int x,int y) { Press(x,y,true); }
		public void BothOut(int x,int y) { Lift(); }

		/// <summary>
		/// Opens a covered or '?' cell; one with no mine around opens its neighbours in turn.
		/// </summary>
		private void Open(int i)
		{
			if(!Closed(i)) return;
			if(cells[i].IsMine)
			{
				if(!IsFinished) hit = i;
				IsFinished = true;
				return;
			}
			SetStatus(i,cells[i].NearMine);
			opened++;
			if(cells[i].NearMine == 0)
				foreach(int j in Around(i)) Open(j);
		}

		private void CheckWin()
		{
			IsWin = !IsFinished && opened == cells.Length - totalMine;
		}

		public void LeftClick(int x,int y)
		{
			Lift();
			Open(y*columns+x);
			CheckWin();
		}

		/// <summary>
		/// On an opened cell with as many flags around as mines, opens the other neighbours, so a
		/// wrong flag lets a mine be hit.
		/// </summary>
		public void BothClick(int x,int y)
		{
			Lift();
			int i = y*columns+x;
			if(cells[i].Status >= Covered || cells[i].NearMineRemain != 0) return;
			foreach(int j in Around(i)) Open(j);
			CheckWin();
		}

		public void RightClick(int x,int y)
		{
			int i = y*columns+x;
			int flags = 0;
			switch(cells[i].Status)
			{
				case Covered:
					SetStatus(i,Flag);
					flags = 1;
					break;
				case Flag:
					SetStatus(i,Mark ? Question : Covered);
					flags = -1;
					break;
				case Question:
					SetStatus(i,Covered);
					break;
			}
			RemainMine -= flags;
			foreach(int j in Around(i)) cells[j].NearMineRemain -= flags;
		}

		/// <summary>
		/// Shows the loss: the hit mine, the other mines not flagged, and the flags with no mine.
		/// </summary>
		public void Finished()
		{
			for(int i=0;i<cells.Length;i++)
			{
				if(i == hit) Draw(i,12);
				else if(cells[i].IsMine && cells[i].Status != Flag) Draw(i,14);
				else if(!cells[i].IsMine && cells[i].Status == Flag) Draw(i,13);
			}
		}

		public void Win()
		{
			for(int i=0;i<cells.Length;i++)
				if(cells[i].IsMine) SetStatus(i,Flag);
			RemainMine = 0;
		}
	}
}
