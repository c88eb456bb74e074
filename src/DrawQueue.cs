/*
 * Carries one cell's grid position and image index from the game logic to the drawing code.
 */
namespace Minesweeper02
{
	/// <summary>
	/// 定义一个结构体,用于传递图片信息.
	/// </summary>
	public struct DrawQueue
	{
		public int X;
		public int Y;
		public int NImg;

		public void Init(int _X,int _Y,int _NImg)
		{
			X = _X;
			Y = _Y;
			NImg = _NImg;
		}
	}

}
