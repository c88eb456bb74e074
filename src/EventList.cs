/*
 * Enumerates mouse events for the left, right or both buttons.
 */
namespace Minesweeper02
{
    public enum EventList
    {
        LeftDown,
        BothDown,
        RightClick,
        LeftClick,
        BothClick,
        LeftMove,
        BothMove,
        LeftOut,
        BothOut
    };
}
