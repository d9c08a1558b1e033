namespace ralralio {
    /// <summary>
    /// The low word of wParam for WM_ACTIVATE holds one of these values.
    /// </summary>
    internal enum WindowActivate : uint {
        WA_INACTIVE = 0x00000000, // Deactivated.
		WA_ACTIVE = 0x00000001, // Activated by some method other than a mouse click (for example, by a call to the SetActiveWindow function or by use of the keyboard interface to select the window).
		WA_CLICKACTIVE = 0x00000002, // Activated by a mouse click.
    }
}
