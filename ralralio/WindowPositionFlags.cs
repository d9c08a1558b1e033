using System;

namespace ralralio {
    /// <summary>
    /// Several names share a bit, so testing a flag cannot tell which name the caller meant.
    /// </summary>
    [Flags]
    internal enum WindowPositionFlags : uint {
        SWP_NOSIZE         = 0x0001, // Retains the current size (ignores the cx and cy parameters).
        SWP_NOMOVE         = 0x0002, // Retains the current position (ignores the x and y parameters).
        SWP_NOZORDER       = 0x0004, // Retains the current Z order (ignores the hWndInsertAfter parameter).
        SWP_NOREDRAW       = 0x0008, // Does not redraw changes. If the SWP_NOREDRAW flag is specified, the system performs no update. An application can specify SWP_NOREDRAW if it performs its own update or if no update is required.
        SWP_NOACTIVATE     = 0x0010, // Do not activate the window. If SWP_NOACTIVATE is not specified, the window is activated and moved to the top of either the topmost or non-topmost group (depending on the setting of the hWndInsertAfter parameter). If SWP_NOACTIVATE is used, the window is not activated, and its order in the Z order is changed only if the hWndInsertAfter parameter is set to HWND_TOP or HWND_BOTTOM.
        /// <summary>
        /// Same bit as SWP_FRAMECHANGED; either one forces a WM_NCCALCSIZE, which a self-drawn
        /// frame needs after changing its style.
        /// </summary>
        SWP_DRAWFRAME      = 0x0020, // Draws a frame (defined in the window's class description) around the window.
		SWP_FRAMECHANGED   = 0x0020, // Frame changed. Sends a WM_NCCALCSIZE message to the window, even if the window's size is not being changed.
		SWP_SHOWWINDOW     = 0x0040, // Displays the window.
		SWP_HIDEWINDOW     = 0x0080, // Hides the window.
		SWP_NOCOPYBITS     = 0x0100, // Discards the entire contents of the client area. If this flag is not specified, the valid contents of the client area are saved and then copied back into the client area after the window is sized or positioned.
		SWP_NOOWNERZORDER  = 0x0200, // Does not change the owner window's position in the Z order.
		SWP_NOREPOSITION   = 0x0200, // Same as the SWP_NOOWNERZORDER flag.
		SWP_NOSENDCHANGING = 0x0400, // Prevents the window from receiving the WM_WINDOWPOSCHANGING message.
		/// <summary>
		/// These two bits have no comment in this list; they are kept for the aggregate masks
		/// below.
		/// </summary>
		SWP_NOCLIENTSIZE   = 0x0800,
		SWP_NOCLIENTMOVE   = 0x1000,
		SWP_DEFERERASE     = 0x2000, // Prevents generation of the WM_SYNCPAINT message.
		SWP_ASYNCWINDOWPOS = 0x4000, // If the calling thread and the thread that owns the window are attached to different input queues, the system posts the request to the thread that owns the window.
		/// <summary>
		/// Combined value is 0x1807: no size, move, Z order or client change, so a
		/// WM_WINDOWPOSCHANGED carrying all of these changed nothing in the geometry.
		/// </summary>
		SWP_AGG_NOPOSCHANGED = SWP_NOSIZE | SWP_NOMOVE | SWP_NOZORDER | SWP_NOCLIENTSIZE | SWP_NOCLIENTMOVE,
		/// <summary>
		/// Combined value is 0x1803: leaves out SWP_NOZORDER, so a Z-order-only change counts as no
		/// geometry change under this mask.
		/// </summary>
		SWP_AGG_NOGEOMETRYCHANGED = SWP_NOSIZE | SWP_NOMOVE | SWP_NOCLIENTSIZE | SWP_NOCLIENTMOVE
    }
}
