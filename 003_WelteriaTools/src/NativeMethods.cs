/*
 * Win32 declarations called by the toolkit's windows.
 */
using System;
using System.Runtime.InteropServices;

namespace Welteria.Tools
{
	internal static class NativeMethods
	{
		[DllImport("user32.dll")]
		public static extern bool EnableWindow(IntPtr hWnd, bool bEnable);
	}

	#region WINDOWPOS

	/// <summary>Position d'une fenêtre reçue avec WM_WINDOWPOSCHANGING</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct WINDOWPOS
	{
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
