namespace Minesweeper02
{
	using System.Drawing;

	/// <summary>
	/// A picture laid out as a grid of equal cells, such as the board or the three-digit counter.
	/// </summary>
	public class GraphicsItem
	{
		/// <summary>
		/// The picture itself: every DrawItem draws into it.
		/// </summary>
		public Image Img;
		private int columns;
		private int rows;
		private int itemWidth;
		private int itemHeight;

		public GraphicsItem(Image first,int _columns,int _rows,int _itemWidth,int _itemHeight)
		{
			columns = _columns;
			rows = _rows;
			itemWidth = _itemWidth;
			itemHeight = _itemHeight;
			Img = new Bitmap(columns*itemWidth,rows*itemHeight);
			ResetBeginImage(first);
		}

		/// <summary>
		/// Draws img into cell (x, y), counted in cells, not pixels.
		/// </summary>
		public void DrawItem(Image img,int x,int y)
		{
			using(Graphics g = Graphics.FromImage(Img))
			{
				g.DrawImage(img,x*itemWidth,y*itemHeight,itemWidth,itemHeight);
			}
		}

		public void ResetBeginImage(Image img)
		{
			for(int y=0;y<rows;y++)
				for(int x=0;x<columns;x++)
					DrawItem(img,x,y);
		}
	}
}
