using System.Runtime.InteropServices;

namespace ralralio {
    /// <summary>
    /// Win32 RECT: left, top, right, bottom.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct RECT {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
}
