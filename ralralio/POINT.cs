using System.Runtime.InteropServices;

namespace ralralio {
    /// <summary>
    /// Win32 POINT: x then y, as native code reads it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct POINT {
        public int x;
        public int y;

        public override string ToString() {
            return $"{{X={x},Y={y}}}";
        }
    }
}
