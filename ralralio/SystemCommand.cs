namespace ralralio {
    /// <summary>
    /// Compare against wParam masked with 0xFFF0, since the system uses the low four bits
    /// internally.
    /// </summary>
    internal enum SystemCommand : uint {
        SC_CLOSE          = 0xF060, // Closes the window.
        SC_CONTEXTHELP    = 0xF180, // Changes the cursor to a question mark with a pointer. If the user then clicks a control in the dialog box, the control receives a WM_HELP message.
        SC_DEFAULT        = 0xF160, // Selects the default item; the user double-clicked the window menu.
        SC_HOTKEY         = 0xF150, // Activates the window associated with the application-specified hot key. The low-order word of lParam identifies the window to activate.
        SC_HSCROLL        = 0xF080, // Scrolls horizontally.
        /// <summary>
        /// Unlike the others this is not a menu command value, so a mask of 0xFFF0 turns it into
        /// zero.
        /// </summary>
        SC_ISSECURE       = 0x0001, // Indicates whether the screen saver is secure.
        SC_KEYMENU        = 0xF100, // Retrieves the window menu as a result of a keystroke.
        SC_MAXIMIZE       = 0xF030, // Maximizes the window.
        SC_MINIMIZE       = 0xF020, // Minimizes the window.
        SC_MONITORPOWER   = 0xF170, // Sets the state of the display. This command supports devices that have power-saving features, such as a battery-powered personal computer.
        SC_MOUSEMENU      = 0xF090, // Retrieves the window menu as a result of a mouse click.
        SC_MOVE           = 0xF010, // Moves the window.
        SC_NEXTWINDOW     = 0xF040, // Moves to the next window.
        SC_PREVWINDOW     = 0xF050, // Moves to the previous window.
        SC_RESTORE        = 0xF120, // Restores the window to its normal position and size.
        SC_SCREENSAVE     = 0xF140, // Activates the screen saver.
        /// <summary>
        /// Lowest command value; the move and resize commands sit just above it in steps of 0x10.
        /// </summary>
        SC_SIZE           = 0xF000, // Sizes the window.
        SC_TASKLIST       = 0xF130, // Activates the Start menu.
        SC_VSCROLL        = 0xF070, // Scrolls vertically.
    }
}
