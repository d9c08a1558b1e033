namespace ralralio {
    /// <summary>
    /// Several names share a value: SW_MAXIMIZE and SW_SHOWMAXIMIZED are both 3, so a switch over
    /// this enum cannot list both.
    /// </summary>
    internal enum ShowWindowState : uint {
        SW_HIDE              = 0x00000000, // Hides the window and activates another window.
		/// <summary>
		/// Members are not in numeric order; check the value, not the position, before adding one.
		/// </summary>
		SW_MAXIMIZE          = 0x00000003, // Activates the window and displays it as maximized.
		SW_MINIMIZE          = 0x00000006, // Minimizes the specified window and activates the next top-level window in the Z order.
		SW_RESTORE           = 0x00000009, // Activates and displays the window. If the window is minimized or maximized, the system restores it to its original size and position. An application should specify this flag when restoring a minimized window.
		SW_SHOW              = 0x00000005, // Activates the window and displays it in its current size and position.
		SW_SHOWMAXIMIZED     = 0x00000003, // Activates the window and displays it as a maximized window.
		/// <summary>
		/// Used with WindowPlacementFlags, where some placement flags require this show command.
		/// </summary>
		SW_SHOWMINIMIZED     = 0x00000002, // Activates the window and displays it as a minimized window.
		SW_SHOWMINNOACTIVE   = 0x00000007, // Displays the window as a minimized window. This value is similar to SW_SHOWMINIMIZED, except the window is not activated.
		SW_SHOWNA            = 0x00000008, // Displays the window in its current size and position. This value is similar to SW_SHOW, except that the window is not activated.
		SW_SHOWNOACTIVATE    = 0x00000004, // Displays a window in its most recent size and position. This value is similar to SW_SHOWNORMAL, except that the window is not activated.
		SW_SHOWNORMAL        = 0x00000001, // Activates and displays a window. If the window is minimized or maximized, the system restores it to its original size and position. An application should specify this flag when displaying the window for the first time.
    }
}
