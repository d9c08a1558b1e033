using System;

namespace ralralio {
    /// <summary>
    /// WPF_RESTORETOMAXIMIZED and WPF_SETMINPOSITION each depend on showCmd being SW_SHOWMINIMIZED,
    /// so set the placement flag and show command together.
    /// </summary>
    [Flags]
    internal enum WindowPlacementFlags : uint {
        WPF_ASYNCWINDOWPLACEMENT = 0x0004, // If the calling thread and the thread that owns the window are attached to different input queues, the system posts the request to the thread that owns the window. This prevents the calling thread from blocking its execution while other threads process the request.
		WPF_RESTORETOMAXIMIZED = 0x0002, // The restored window will be maximized, regardless of whether its previous state was maximized. If the flags member has this value, the showCmd member must be SW_SHOWMINIMIZED.
		WPF_SETMINPOSITION = 0x0001, // The coordinates of the minimized window may be specified. This value must be specified if the showCmd member is SW_SHOWMINIMIZED.
    }
}
