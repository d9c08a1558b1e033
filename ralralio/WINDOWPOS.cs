using System;
using System.Runtime.InteropServices;

namespace ralralio {
    /// <summary>
    /// Win32 WINDOWPOS, in native field order.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct WINDOWPOS {
        public IntPtr hwnd;
        public IntPtr hwndInsertAfter;
        public int x;
        public int y;
        public int cx;
        public int cy;
        public WindowPositionFlags flags;
    }
}
