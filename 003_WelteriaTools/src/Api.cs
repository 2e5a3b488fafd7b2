/*
 * Declares user32 imports for hiding and showing the caret, setting the cursor, and finding the
 * foreground window and its owning process; all are internal, so only this assembly can call them.
 */
using System;
using System.Runtime.InteropServices;

namespace Welteria.Tools
{

	#region Api

	public static class Api
	{
		#region --------------------------------------------------------------- Api

		#region Constantes

		/// <summary>
		/// Win32 message a window receives when it should set its cursor, the usual moment to call
		/// SetCursor.
		/// </summary>
		internal const int WM_SETCURSOR = 0x0020;

		#endregion

		#region Méthodes

		[DllImport("user32.dll")]
		internal static extern bool HideCaret(IntPtr hWnd);

		[DllImport("user32.dll")]
		internal static extern bool ShowCaret(IntPtr hWnd);



		[DllImport("user32.dll")]
		internal static extern IntPtr SetCursor(IntPtr hCursor);



		[DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
		internal static extern IntPtr GetForegroundWindow();

		/// <summary>
		/// Returns the creating thread id; the process id comes back through the out parameter, and
		/// SetLastError keeps the failure code readable.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		internal static extern int GetWindowThreadProcessId(IntPtr handle, out int processId);

		#endregion

		#endregion
	}

	#endregion

}
