namespace ralralio {
    /// <summary>
    /// Values arrive in lParam of WM_SHOWWINDOW; zero means the show came from a direct call.
    /// </summary>
    internal enum ShowWindow : uint {
        UNKNOWN              = 0x00000000, // Unknown.
        SW_PARENTCLOSING     = 0x00000001, // Parent window is closing.
        SW_OTHERZOOM         = 0x00000002, // Window zooming other window.
        SW_PARENTOPENING     = 0x00000003, // Parent window is opening.
        SW_OTHERUNZOOM       = 0x00000004, // Window unzooming other window.
    }
}
