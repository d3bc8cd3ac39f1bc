using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Maestro.Application.Controls
{
	/// <summary>
	/// Utility functions related to manipulating controls and control properties.
	/// </summary>
	public static class ControlUtility
	{
		/// <summary>
		/// With WM_SETREDRAW, wParam 0 stops redrawing and 1 resumes it.
		/// </summary>
		private const int WM_SETREDRAW = 0x000B;

		[DllImport("user32.dll")]
		static extern int SendMessage(IntPtr hWnd, int wMsg, int wParam, int lParam);

		/// <summary>
		/// Begin drawing a control. The system to stop redrawing the control during a complex transaction.
		/// </summary>
		/// <param name="control">The control to effect.</param>
		public static void BeginDraw(Control control)
		{
			// Reading Handle creates the window handle if it does not exist yet. Each call must be
			// paired with EndDraw, or the control stays frozen.
			SendMessage(control.Handle, WM_SETREDRAW, 0, 0);

		}

		/// <summary>
		/// End drawing a control. The system to reenabled drawing on the control during a complex transaction.
		/// </summary>
		/// <param name="control">The control to effect.</param>
		public static void EndDraw(Control control)
		{
			SendMessage(control.Handle, WM_SETREDRAW, 1, 0);
			// Re-enabling redraw does not repaint on its own, so force a repaint.
			control.Refresh();
		}
	}
}
