/*
 * Carries a cell position and a mouse event, and one instance can be refilled through Active.
 */
using System;

namespace Minesweeper02
{
    public class ImgEventArgs : EventArgs
    {
        public int X ;
        public int Y ;
        public EventList Event;
        public ImgEventArgs()
        {
            X =0;
            Y =0;
            Event = EventList.LeftDown;
        }
        /// <summary>
        /// Sets all three fields in one call.
        /// </summary>
        public void Active(int _X,int _Y,EventList _Event)
        {
            X = _X;Y = _Y; Event = _Event;
        }
      
    }
}
