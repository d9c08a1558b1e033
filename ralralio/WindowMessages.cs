namespace ralralio {
    /// <summary>
    /// Delivered in wParam of WM_SIZE.
    /// </summary>
    internal enum WindowMessageSize : uint {
        SIZE_RESTORED	    = 0x00000000, // The window has been resized, but neither the SIZE_MINIMIZED nor SIZE_MAXIMIZED value applies.
		SIZE_MINIMIZED	    = 0x00000001, // The window has been minimized.
		SIZE_MAXIMIZED	    = 0x00000002, // The window has been maximized.
		SIZE_MAXSHOW	    = 0x00000003, // Message is sent to all pop-up windows when some other window has been restored to its former size.
		SIZE_MAXHIDE	    = 0x00000004, // Message is sent to all pop-up windows when some other window is maximized.
    }

	/// <summary>
	/// Delivered in wParam of WM_SIZING; values start at 1, so zero names no edge.
	/// </summary>
	internal enum WindowMessageSizing : uint {
        WMSZ_LEFT = 0x00000001, // Left edge
		WMSZ_RIGHT = 0x00000002, // Right edge
		WMSZ_TOP = 0x00000003, // Top edge
		WMSZ_TOPLEFT = 0x00000004, // Top-left corner
		WMSZ_TOPRIGHT = 0x00000005, // Top-right corner
		WMSZ_BOTTOM = 0x00000006, // Bottom edge
		WMSZ_BOTTOMLEFT = 0x00000007, // Bottom-left corner
		WMSZ_BOTTOMRIGHT = 0x00000008, // Bottom-right corner
    }
}
