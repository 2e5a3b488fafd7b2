/*
 * Win32 declarations called by the toolkit's windows: enabling a window, and for the window that
 * draws its own frame the non-client messages, hit-test codes, window rectangles, window and
 * memory device contexts, bitmap copies, frame recalculation and redraw, theme and ghosting.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Welteria.Tools
{
	/// <summary>
	/// Gathers P/Invoke signatures for user32, gdi32 and uxtheme, with the message ids, hit-test
	/// code and flag values passed to them. The RECT and NCCALCSIZE_PARAMS structures mirror native
	/// layouts, and WINDOWPOS sits beside the class. Drawing a frame follows one order of calls:
	/// take the window DC, paint through a compatible memory DC and bitmap, copy the result with
	/// BitBlt, then delete and release the handles.
	/// </summary>
	internal static class NativeMethods
	{
		#region Valeurs

		/// <summary>
		/// These are IntPtr message results or wParam values rather than C# bools, since window
		/// procedures work with pointer-sized values.
		/// </summary>
		public static readonly IntPtr FALSE = IntPtr.Zero;
		public static readonly IntPtr TRUE = new IntPtr(1);

		#endregion

		#region Messages

		public const int WM_SETTEXT_ = 0x000C;
		public const int WM_ERASEBKGND_ = 0x0014;
		public const int WM_WINDOWPOSCHANGED_ = 0x0047;
		public const int WM_NCCALCSIZE_ = 0x0083;
		public const int WM_NCHITTEST_ = 0x0084;
		public const int WM_NCPAINT_ = 0x0085;
		public const int WM_NCACTIVATE_ = 0x0086;
		public const int WM_NCMOUSEMOVE_ = 0x00A0;
		public const int WM_NCLBUTTONDOWN_ = 0x00A1;
		public const int WM_SYSCOMMAND_ = 0x0112;
		public const int WM_NCMOUSELEAVE_ = 0x02A2;

		#endregion

		#region Codes de WM_NCHITTEST

		/// <summary>
		/// This is the hit-test result that marks a point as inside the client area.
		/// </summary>
		public const int HTCLIENT_ = 1;

		#endregion

		#region Options de SetWindowPos et RedrawWindow

		/// <summary>
		/// These flags are OR-ed together; NOSIZE | NOMOVE | NOZORDER | FRAMECHANGED gives 0x0027,
		/// which makes Windows send WM_NCCALCSIZE again without moving the window.
		/// </summary>
		public const int SWP_NOSIZE_ = 0x0001;
		public const int SWP_NOMOVE_ = 0x0002;
		public const int SWP_NOZORDER_ = 0x0004;
		public const int SWP_NOACTIVATE_ = 0x0010;
		public const int SWP_FRAMECHANGED_ = 0x0020;
		public const int SWP_NOOWNERZORDER_ = 0x0200;

		/// <summary>
		/// INVALIDATE | UPDATENOW | FRAME gives 0x0501, which redraws the frame at once.
		/// </summary>
		public const int RDW_INVALIDATE_ = 0x0001;
		public const int RDW_UPDATENOW_ = 0x0100;
		public const int RDW_FRAME_ = 0x0400;

		#endregion

		#region Structures

		/// <summary>Rectangle Win32 : bords gauche, haut, droit et bas</summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;

			/// <summary>
			/// Win32 stores edges, while Rectangle stores a size: left 10 and right 110 give a
			/// width of 100.
			/// </summary>
			public Rectangle Rect { get { return new Rectangle(left, top, right - left, bottom - top); } }

			public static RECT FromRectangle(Rectangle rectangle)
			{
				return new RECT { left = rectangle.Left, top = rectangle.Top, right = rectangle.Right, bottom = rectangle.Bottom };
			}
		}

		/// <summary>Paramètres de WM_NCCALCSIZE quand wParam vaut TRUE : le premier rectangle est celui proposé</summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct NCCALCSIZE_PARAMS
		{
			/// <summary>
			/// The fields follow the native order under sequential layout; reordering them would
			/// misread the message data.
			/// </summary>
			public RECT rectProposed;
			public RECT rectBeforeMove;
			public RECT rectClientBeforeMove;
			public IntPtr lppos;
		}

		public enum TernaryRasterOperations : uint
		{
			SRCCOPY = 0x00CC0020
		}

		#endregion

		#region user32

		[DllImport("user32.dll")]
		public static extern bool EnableWindow(IntPtr hWnd, bool bEnable);

		/// <summary>
		/// The rectangle is in screen coordinates and includes the frame.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern int GetWindowRect(IntPtr hWnd, ref RECT rect);

		/// <summary>
		/// This DC covers the whole window, frame included, and must be given back with ReleaseDC.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern IntPtr GetWindowDC(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

		[DllImport("user32.dll")]
		public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, int flags);

		[DllImport("user32.dll")]
		public static extern bool RedrawWindow(IntPtr hWnd, IntPtr lprcUpdate, IntPtr hrgnUpdate, int flags);

		/// <summary>
		/// This applies to the whole process for the rest of its life.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern void DisableProcessWindowsGhosting();

		#endregion

		#region gdi32

		/// <summary>
		/// A memory DC made here is freed with DeleteDC, and a bitmap selected into it is freed
		/// with DeleteObject.
		/// </summary>
		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateCompatibleDC(IntPtr hDC);

		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateCompatibleBitmap(IntPtr hDC, int width, int height);

		[DllImport("gdi32.dll")]
		public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

		[DllImport("gdi32.dll")]
		public static extern bool BitBlt(IntPtr hDC, int x, int y, int width, int height, IntPtr hDCSource, int xSource, int ySource, TernaryRasterOperations operation);

		[DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr hObject);

		[DllImport("gdi32.dll")]
		public static extern bool DeleteDC(IntPtr hDC);

		#endregion

		#region uxtheme

		[DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
		public static extern int SetWindowTheme(IntPtr hWnd, string subAppName, string subIdList);

		#endregion
	}

	#region WINDOWPOS

	/// <summary>Position d'une fenêtre reçue avec WM_WINDOWPOSCHANGING</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct WINDOWPOS
	{
		/// <summary>
		/// Both WM_WINDOWPOSCHANGING and WM_WINDOWPOSCHANGED pass a pointer to this layout in
		/// lParam, so the field order must not change.
		/// </summary>
		public IntPtr hwnd;
		public IntPtr hwndInsertAfter;
		public int x;
		public int y;
		public int cx;
		public int cy;
		public int flags;
	}

	#endregion
}
