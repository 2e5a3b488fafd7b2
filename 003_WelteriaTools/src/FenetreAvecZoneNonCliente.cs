/*
 * Gives a Form a frame it draws itself. WndProc intercepts the non-client messages, converts their
 * points to window-relative coordinates and passes them to virtual hooks. A subclass overrides
 * these hooks to size, hit-test, handle mouse input on and paint that frame. PaintNonClientArea
 * draws through the window DC, optionally via an off-screen bitmap. Client-size requests use the
 * same OnNonClientAreaCalcSize hook as the system's frame calculation, so the two agree.
 * EnableNonClientAreaPaint hands everything back to the base Form.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using System.Diagnostics;
using System.Reflection;

using System.Runtime.ConstrainedExecution;
using System.Security;


namespace Welteria.Tools
{
	#region FenetreAvecZoneNonCliente
        [DebuggerStepThrough]
        [System.ComponentModel.DesignerCategory("form")]
        public class FenetreAvecZoneNonCliente : Fenetre {
            /// <summary>
            /// The system-menu bit is added with a bitwise OR, so every style bit the base Form
            /// sets is kept.
            /// </summary>
            protected override CreateParams CreateParams {
                get {
                    CreateParams cp = base.CreateParams;
                    cp.Style |= 524288; //WS_SYSMENU
                    return cp;
                }
            }

            /// <summary>
            /// When true, PaintNonClientArea renders into an off-screen bitmap and copies it to the
            /// window in one blit; when false it draws straight onto the window DC.
            /// </summary>
            [System.ComponentModel.DefaultValue(true)]
            public virtual bool NonClientAreaDoubleBuffering {
            

                get { 
                    return _nonClientAreaDoubleBuffering; 
                }

                set {
                    _nonClientAreaDoubleBuffering = value;
                }
            
            }

            private bool _nonClientAreaDoubleBuffering;

            private bool _enableNonClientAreaPaint = true;

            /// <summary>
            /// Master switch: when false, WndProc, SetClientSizeCore and SizeFromClientSize all
            /// defer to the base Form. The setter calls InvalidateWindow so the frame is
            /// recalculated and repainted at once.
            /// </summary>
            [System.ComponentModel.DefaultValue(true)]
            public bool EnableNonClientAreaPaint {
                get {
                    return _enableNonClientAreaPaint;
                }
                set {
                    _enableNonClientAreaPaint = value;
                    InvalidateWindow();
                }
            }

            /// <summary>
            /// Both calls run before base.OnHandleCreated, so HandleCreated subscribers already see
            /// them applied; DisableProcessWindowsGhosting affects the whole process, not only this
            /// window.
            /// </summary>
            protected override void OnHandleCreated(EventArgs e) {

                NativeMethods.SetWindowTheme(this.Handle, "", "");

                NativeMethods.DisableProcessWindowsGhosting();

                base.OnHandleCreated(e);
            }

            public FenetreAvecZoneNonCliente() {
                InitializeComponent();
            }


            private void InitializeComponent()
            {

            }

            protected override void WndProc(ref Message m) {
                if (!EnableNonClientAreaPaint) {
                    base.WndProc(ref m);
                    return;
                }

                switch (m.Msg) {
                    case NativeMethods.WM_NCCALCSIZE_:
                        WmNCCalcSize(ref m);
                        break;

                    case NativeMethods.WM_NCHITTEST_:
                        WmNCHitTest(ref m);
                        break;

                    case NativeMethods.WM_NCMOUSEMOVE_:
                        WmNCMouseMove(ref m);
                        break;

                    case NativeMethods.WM_NCMOUSELEAVE_:
                        WmNCMouseLeave(ref m);
                        break;

                    case NativeMethods.WM_NCLBUTTONDOWN_:
                        WmNCLButtonDown(ref m);
                        break;

                    case NativeMethods.WM_NCPAINT_:
                        WmNCPaint(ref m);
                        break;

                    case NativeMethods.WM_NCACTIVATE_:
                        WmNCActivate(ref m);
                        break;

                    case NativeMethods.WM_SETTEXT_:
                        WmSetText(ref m);
                        break;

                    case NativeMethods.WM_SYSCOMMAND_:
                        WmSysCommand(ref m);
                        break;

                    case NativeMethods.WM_WINDOWPOSCHANGED_:
                        WmWindowPosChanged(ref m);
                        break;

                    case NativeMethods.WM_ERASEBKGND_:
                        WmEraseBkgnd(ref m);
                        break;

                    // Swallowed: neither handled here nor passed to the base or default procedure.
                    case 0xAE: // WM_NCUAHDRAWCAPTION
                        break;

                    default:
                        base.WndProc(ref m);
                        break;
                }
            }

            protected virtual void UpdateWindowState() {
            }

            /// <summary>
            /// This and WmWindowPosChanged let the base Form process the message first, so
            /// UpdateWindowState sees the window's new state.
            /// </summary>
            private void WmEraseBkgnd(ref Message m) {
                base.WndProc(ref m);
                UpdateWindowState();
            }

            private void WmWindowPosChanged(ref Message m) {
                base.WndProc(ref m);
                UpdateWindowState();
            }

            protected virtual void OnSystemCommand(int sc) {
            }

            /// <summary>
            /// wParam carries the system-command code; the subclass is notified before DefWndProc
            /// runs the default handling, so OnSystemCommand can observe but not cancel the
            /// command.
            /// </summary>
            private void WmSysCommand(ref Message m) {
                OnSystemCommand(m.WParam.ToInt32());
                DefWndProc(ref m);
            }

            /// <summary>
            /// Subtracting Location gives coordinates relative to the window's outer top-left
            /// corner, frame included, not the client area: a form at (100, 50) maps screen point
            /// (130, 60) to (30, 10).
            /// </summary>
            public Point PointToWindow(Point screenPoint) {
                return new Point(screenPoint.X - Location.X, screenPoint.Y - Location.Y);
            }

            /// <summary>
            /// Overrides shrink bounds from the whole window rectangle down to the client area;
            /// whatever they cut off is the frame.
            /// </summary>
            protected virtual void OnNonClientAreaCalcSize(ref Rectangle bounds, bool update) {
            }

            /// <summary>
            /// With wParam FALSE, lParam points to a single RECT; with TRUE, to NCCALCSIZE_PARAMS
            /// whose proposed rectangle is adjusted. Either way the hook's result is written back
            /// into the caller's memory and the message returns zero.
            /// </summary>
            private void WmNCCalcSize(ref Message m) {
                if (m.WParam == NativeMethods.FALSE) {
                    NativeMethods.RECT rect = (NativeMethods.RECT)m.GetLParam(typeof(NativeMethods.RECT));
                    Rectangle r = rect.Rect;
                    OnNonClientAreaCalcSize(ref r, true);
                    rect = NativeMethods.RECT.FromRectangle(r);
                    Marshal.StructureToPtr(rect, m.LParam, false);
                } else if (m.WParam == NativeMethods.TRUE) {
                    NativeMethods.NCCALCSIZE_PARAMS rect = (NativeMethods.NCCALCSIZE_PARAMS)m.GetLParam(typeof(NativeMethods.NCCALCSIZE_PARAMS));
                    Rectangle r = rect.rectProposed.Rect;
                    OnNonClientAreaCalcSize(ref r, true);
                    rect.rectProposed = NativeMethods.RECT.FromRectangle(r);
                    Marshal.StructureToPtr(rect, m.LParam, false);
                }

                m.Result = IntPtr.Zero;
            }

            /// <summary>
            /// UpdateBounds receives the requested client size with the predicted window size, so
            /// the Form's cached client size matches x and y.
            /// </summary>
            protected override void SetClientSizeCore(int x, int y) {
                if (!EnableNonClientAreaPaint) {
                    base.SetClientSizeCore(x, y);
                    return;
                }

                // Predict the difference between the client size and resulting form size
                this.Size = SizeFromClientSize(x, y, true);
                UpdateBounds(this.Location.X, this.Location.Y, this.Size.Width, this.Size.Height, x, y);
            }

            /// <summary>
            /// Measures the frame by running the hook on a 1000 by 1000 probe and adding back what
            /// it removed. If the hook trims 8 pixels per side and 30 at the top, the probe becomes
            /// 984 by 962, so a 400 by 300 client needs a 416 by 338 window. This assumes frame
            /// thickness does not depend on window size.
            /// </summary>
            Size SizeFromClientSize(int x, int y, bool updatebuttons) {
                Rectangle r = new Rectangle(0, 0, 1000, 1000);
                OnNonClientAreaCalcSize(ref r, updatebuttons);
                return new Size(x + (1000 - r.Width), y + (1000 - r.Height));
            }

            protected override Size SizeFromClientSize(Size clientSize) {
                if (!EnableNonClientAreaPaint) {
                    return base.SizeFromClientSize(clientSize);
                }
                return SizeFromClientSize(clientSize.Width, clientSize.Height, false);
            }

            protected virtual int OnNonClientAreaHitTest(Point clientPoint) {
                return NativeMethods.HTCLIENT_;
            }

            /// <summary>
            /// lParam packs screen x in its low 16 bits and y in its high 16 bits, which Point(int)
            /// splits. The default hook answers HTCLIENT everywhere, so without an override the
            /// whole window acts as client area.
            /// </summary>
            private void WmNCHitTest(ref Message m) {
                Point point = PointToWindow(new Point(m.LParam.ToInt32()));
                m.Result = (IntPtr)(OnNonClientAreaHitTest(point));
            }

            protected virtual void OnNonClientMouseMove(MouseEventArgs args) {
            }

            private void WmNCMouseMove(ref Message msg) {
                Point client = PointToWindow(new Point(msg.LParam.ToInt32()));

                OnNonClientMouseMove(new MouseEventArgs(MouseButtons.None, 0, client.X, client.Y, 0));

                msg.Result = IntPtr.Zero;
            }

            protected virtual void OnNonClientMouseLeave(EventArgs args) {
            }

            private void WmNCMouseLeave(ref Message m) {
                OnNonClientMouseLeave(EventArgs.Empty);
            }

            protected virtual void OnNonClientMouseDown(NonClientMouseEventArgs args) {
            }

            /// <summary>
            /// wParam holds the hit-test code of the clicked point. Unless the hook sets Handled,
            /// DefWndProc applies the default behaviour for that code, such as dragging by the
            /// caption.
            /// </summary>
            private void WmNCLButtonDown(ref Message msg) {
                Point client = PointToWindow(new Point(msg.LParam.ToInt32()));

                NonClientMouseEventArgs args = new NonClientMouseEventArgs(MouseButtons.Left, 1, client.X, client.Y, 0, msg.WParam.ToInt32());
                OnNonClientMouseDown(args);

                if (!args.Handled) {
                    DefWndProc(ref msg);
                }

                msg.Result = NativeMethods.TRUE;
            }

            /// <summary>
            /// wParam is the update region, or 1 for the whole frame; the default procedure never
            /// runs, so the system does not draw its own frame over this one.
            /// </summary>
            private void WmNCPaint(ref Message msg) {
                PaintNonClientArea(msg.HWnd, msg.WParam);

                msg.Result = NativeMethods.TRUE;
            }

            /// <summary>
            /// The default procedure stores the new text first, then the whole frame is repainted
            /// with no clip region.
            /// </summary>
            private void WmSetText(ref Message msg) {
                DefWndProc(ref msg);
                PaintNonClientArea(msg.HWnd, (IntPtr)1);
            }

            /// <summary>
            /// A minimized window gets default handling; otherwise the frame is repainted for the
            /// new active state and TRUE lets the activation change proceed without the system
            /// drawing its caption.
            /// </summary>
            private void WmNCActivate(ref Message msg) {
                if (WindowState == FormWindowState.Minimized) {
                    DefWndProc(ref msg);
                } else {
                    PaintNonClientArea(msg.HWnd, (IntPtr)1);
                    msg.Result = NativeMethods.TRUE;
                }
            }

            protected virtual void OnNonClientAreaPaint(NonClientPaintEventArgs e) {
                e.Graphics.FillRectangle(new SolidBrush(Color.White), 0, 0, e.Bounds.Width, e.Bounds.Height);
            }

            /// <summary>
            /// hRgn is the update region, or 1 meaning no clip, leaving ClipRegion null. A failed
            /// GetWindowRect or GetWindowDC, or a zero-sized window, ends the call without
            /// painting.
            /// </summary>
            private void PaintNonClientArea(IntPtr hWnd, IntPtr hRgn) {
                NativeMethods.RECT windowRect = new NativeMethods.RECT();
                if (NativeMethods.GetWindowRect(hWnd, ref windowRect) == 0) {
                    return;
                }

                Rectangle bounds = new Rectangle(0, 0, windowRect.right - windowRect.left, windowRect.bottom - windowRect.top);
                
                if ((bounds.Width == 0) || bounds.Height == 0) {
                    return;
                }

                Region clip = null;
                if (hRgn != (IntPtr)1) {
                    clip = Region.FromHrgn(hRgn);
                }

                IntPtr hDC = NativeMethods.GetWindowDC(hWnd);
                if (hDC == IntPtr.Zero) {
                    return;
                }

                try {
                    if (!NonClientAreaDoubleBuffering) {
                        using (Graphics g = Graphics.FromHdc(hDC)) {
                            OnNonClientAreaPaint(new NonClientPaintEventArgs(g, bounds, clip));
                        }
                    } else {
                        // The current window pixels are copied into the bitmap first, so any area
                        // the hook leaves untouched, such as the client area, is written back
                        // unchanged by the final blit.
                        IntPtr compatDC = NativeMethods.CreateCompatibleDC(hDC);
                        IntPtr hBitmap = NativeMethods.CreateCompatibleBitmap(hDC, bounds.Width, bounds.Height);
                        try {
                            NativeMethods.SelectObject(compatDC, hBitmap);
                            NativeMethods.BitBlt(
                                compatDC,
                                0,
                                0,
                                bounds.Width,
                                bounds.Height,
                                hDC,
                                0,
                                0,
                                NativeMethods.TernaryRasterOperations.SRCCOPY);

                            using (Graphics g = Graphics.FromHdc(compatDC)) {
                                OnNonClientAreaPaint(new NonClientPaintEventArgs(g, bounds, clip));
                            }

                            NativeMethods.BitBlt(hDC, 0, 0, bounds.Width, bounds.Height, compatDC, 0, 0, NativeMethods.TernaryRasterOperations.SRCCOPY);
                        } finally {
                            // The bitmap and memory DC are freed even if the hook throws, as the
                            // outer finally does for the window DC.
                            // The memory DC goes first: a bitmap still selected into it cannot be deleted.
                            NativeMethods.DeleteDC(compatDC);
                            NativeMethods.DeleteObject(hBitmap);
                        }
                    }
                } finally {
                    NativeMethods.ReleaseDC(Handle, hDC);
                }
            }

            /// <summary>
            /// SetWindowPos with SWP_FRAMECHANGED, all other changes suppressed, makes the system
            /// resend WM_NCCALCSIZE; RedrawWindow with RDW_FRAME and RDW_UPDATENOW then repaints
            /// immediately. Nothing happens before the handle exists or after disposal, so the
            /// property setter is usable at any time.
            /// </summary>
            public void InvalidateWindow() {
                if (!IsDisposed && IsHandleCreated) {
                    NativeMethods.SetWindowPos(
                        Handle,
                        IntPtr.Zero,
                        0,
                        0,
                        0,
                        0,
                        NativeMethods.SWP_NOACTIVATE_ | NativeMethods.SWP_NOZORDER_ | NativeMethods.SWP_NOMOVE_ | NativeMethods.SWP_NOSIZE_ | NativeMethods.SWP_NOOWNERZORDER_ | NativeMethods.SWP_FRAMECHANGED_);
                    NativeMethods.RedrawWindow(Handle, IntPtr.Zero, IntPtr.Zero, NativeMethods.RDW_INVALIDATE_ | NativeMethods.RDW_FRAME_ | NativeMethods.RDW_UPDATENOW_);
                }
            }

            /// <summary>
            /// Calls are compiled in only when DEBUGFORM is defined for the calling code.
            /// </summary>
            [Conditional("DEBUGFORM")]
            protected internal static void Log(MemberInfo callingMethod, string message, params object[] args) {
            }
        }
	#endregion

	#region NonClientPaintEventArgs
	
    /// <summary>
    /// Bounds always start at (0, 0) and span the whole window; ClipRegion is null when the whole
    /// frame is to be painted.
    /// </summary>
    [DebuggerStepThrough]
    public class NonClientPaintEventArgs : EventArgs {
    
    
        private Graphics _graphics;
        private Rectangle _bounds;
        private Region _clipRegion;

        public NonClientPaintEventArgs(Graphics g, Rectangle bounds, Region clipRegion) {
            this._graphics = g;
            this._bounds = bounds;
            this._clipRegion = clipRegion;
        }

        public Rectangle Bounds {
            get { return _bounds; }
        }
        public Region ClipRegion {
            get { return _clipRegion; }
        }

        public Graphics Graphics {
            get { return _graphics; }
        }
    }
	
	#endregion

	#region NonClientMouseEventArgs

    /// <summary>
    /// Mouse event on the frame: the point is relative to the window's outer top-left corner and
    /// HitTest is the hit-test code of the clicked part. A handler sets Handled to keep the default
    /// window procedure from acting on the click.
    /// </summary>
    [DebuggerStepThrough]
    public class NonClientMouseEventArgs : MouseEventArgs {

        private int _hitTest;
        private bool _handled;

        public NonClientMouseEventArgs(MouseButtons button, int clicks, int x, int y, int delta, int hitTest)
            : base(button, clicks, x, y, delta) {
            this._hitTest = hitTest;
        }

        public int HitTest {
            get { return _hitTest; }
        }

        public bool Handled {
            get { return _handled; }
            set { _handled = value; }
        }
    }

	#endregion

}
