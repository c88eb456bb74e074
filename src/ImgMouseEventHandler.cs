namespace Minesweeper02
{
	using System.Windows.Forms;

	/// <summary>
	/// Turns the board's mouse events into cell events (EventList), raised through IEvent with one
	/// reused ImgEventArgs. The cell is column e.X/itemWidth and row e.Y/itemHeight.
	/// </summary>
	public class ImgMouseEventHandler
	{
		public delegate void ImgEventHandler(object sender, ImgEventArgs e);
		public event ImgEventHandler IEvent;

		private ImgEventArgs iea = new ImgEventArgs();
		private int columns;
		private int rows;
		private int itemWidth;
		private int itemHeight;

		private bool left;
		private bool right;
		// Set by the first release of a two-button press: nothing more is raised until both are up.
		private bool bothReleased;
		private bool outside;
		private int lastX;
		private int lastY;

		public ImgMouseEventHandler(int _columns,int _rows,int _itemWidth,int _itemHeight)
		{
			columns = _columns;
			rows = _rows;
			itemWidth = _itemWidth;
			itemHeight = _itemHeight;
		}

		public void ResetAttribute()
		{
			left = false;
			right = false;
			bothReleased = false;
			outside = false;
		}

		private bool OnBoard(MouseEventArgs e)
		{
			return e.X >= 0 && e.Y >= 0 && e.X/itemWidth < columns && e.Y/itemHeight < rows;
		}

		private void MoveTo(MouseEventArgs e)
		{
			lastX = e.X/itemWidth;
			lastY = e.Y/itemHeight;
			outside = false;
		}

		private void Raise(EventList ev)
		{
			iea.Active(lastX,lastY,ev);
			if(IEvent != null) IEvent(this,iea);
		}

		public void MouseDown(object sender, MouseEventArgs e)
		{
			// Under Mono e.Button names every button held once this one is down, under Windows
			// only this one: the held buttons are kept here.
			bool wasLeft = left, wasRight = right;
			if((e.Button & MouseButtons.Left) != 0) left = true;
			if((e.Button & MouseButtons.Right) != 0) right = true;
			if((left == wasLeft && right == wasRight) || bothReleased || !OnBoard(e)) return;

			MoveTo(e);
			if(left && right) Raise(EventList.BothDown);
			else if(left) Raise(EventList.LeftDown);
			else Raise(EventList.RightClick);
		}

		public void MouseMove(object sender, MouseEventArgs e)
		{
			if(!left || bothReleased) return;
			bool both = right;
			if(!OnBoard(e))
			{
				if(!outside) Raise(both ? EventList.BothOut : EventList.LeftOut);
				outside = true;
				return;
			}
			if(!outside && e.X/itemWidth == lastX && e.Y/itemHeight == lastY) return;
			MoveTo(e);
			Raise(both ? EventList.BothMove : EventList.LeftMove);
		}

		public void MouseUp(object sender, MouseEventArgs e)
		{
			if(bothReleased)
			{
				ResetAttribute();
				return;
			}
			// With one button held, e.Button names it both under Mono (the buttons held before the
			// release) and under Windows (the one released); two held are told apart here.
			bool both = left && right;
			bool click = both || (left && (e.Button & MouseButtons.Left) != 0);
			if(both) bothReleased = true;
			else
			{
				if((e.Button & MouseButtons.Left) != 0) left = false;
				if((e.Button & MouseButtons.Right) != 0) right = false;
			}
			if(!click || !OnBoard(e)) return;
			MoveTo(e);
			Raise(both ? EventList.BothClick : EventList.LeftClick);
		}
	}
}
