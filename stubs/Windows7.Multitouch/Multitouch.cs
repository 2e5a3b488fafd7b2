/*
 * Stand-in for the Windows 7 Multitouch interop library (a device API: not rebuilt). It holds only
 * what the toolkit's buttons call: a touch handler per control, its TouchDown, TouchUp and TouchMove
 * events, and HasTouchInput. No touch device exists here, so HasTouchInput answers false and the
 * events are never raised.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Windows7.Multitouch
{
    public class TouchEventArgs : EventArgs
    {
        public Point Location { get; set; }
    }

    public class TouchHandler
    {
        public event EventHandler<TouchEventArgs> TouchDown;
        public event EventHandler<TouchEventArgs> TouchUp;
        public event EventHandler<TouchEventArgs> TouchMove;

        public bool HasTouchInput()
        {
            return false;
        }
    }
}

namespace Windows7.Multitouch.WinForms
{
    public static class Factory
    {
        public static T CreateHandler<T>(Control control) where T : TouchHandler, new()
        {
            return new T();
        }
    }
}
