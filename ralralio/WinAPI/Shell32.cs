/*
 * Imports the shell's SHAppBarMessage, and callers marshal the data block passed as a raw pointer
 * themselves.
 */
using System;
using System.Runtime.InteropServices;

namespace ralralio.WinAPI {
    internal static class Shell32 {
        [DllImport("Shell32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
        public static extern int SHAppBarMessage(int dwMessage, IntPtr pData);
    }
}
