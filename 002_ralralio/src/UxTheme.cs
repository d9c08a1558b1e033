using System;
using System.Runtime.InteropServices;

namespace ralralio {
    /// <summary>
    /// Each call returns an HRESULT; zero means success and the value is not checked here.
    /// </summary>
    internal static class UxTheme {
        /// <summary>
        /// Unicode marshalling is required because the native function takes wide strings.
        /// </summary>
        [DllImport("UxTheme.dll", EntryPoint = "SetWindowTheme", CharSet = CharSet.Unicode)]
        public static extern int SetWindowTheme(IntPtr hwnd, String pszSubAppName, String pszSubIdList);

        /// <summary>
        /// pvAttribute must point to memory of cbAttribute bytes that stays valid for the call.
        /// </summary>
        [DllImport("UxTheme.dll", EntryPoint = "SetWindowThemeAttribute")]
        public static extern int SetWindowThemeAttribute(IntPtr hwnd, WindowThemeAttributeType eAttribute, IntPtr pvAttribute, UInt32 cbAttribute);

        [DllImport("UxTheme.dll", EntryPoint = "SetWindowThemeNonClientAttributes")]
        public static extern int SetWindowThemeNonClientAttributes(IntPtr hwnd, WindowThemeNonClientAttributeFlags dwMask, WindowThemeNonClientAttributeFlags dwAttributes);
    }
}
