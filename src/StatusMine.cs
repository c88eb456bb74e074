/*
 * Per-cell state: a mine flag, two neighbour counts and a status number.
 */
namespace Minesweeper02
{
    public struct StatusMine 
    {
         public bool IsMine;
         public int NearMine;
         public int NearMineRemain;
         public int Status;
    }
}
