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

        [DllImport("UxTheme.dll", EntryPoint = "SetWindowThemeAttribute")]
        static extern int SetWindowThemeAttribute(IntPtr hwnd, WindowThemeAttributeType eAttribute, UInt32[] pvAttribute, UInt32 cbAttribute);

        /// <summary>
        /// UxTheme exports no function of this name: the flags go to SetWindowThemeAttribute as a
        /// WTA_OPTIONS block, the values first, then the mask.
        /// </summary>
        public static int SetWindowThemeNonClientAttributes(IntPtr hwnd, WindowThemeNonClientAttributeFlags dwMask, WindowThemeNonClientAttributeFlags dwAttributes) {
            return SetWindowThemeAttribute(hwnd, WindowThemeAttributeType.WTA_NONCLIENT, new UInt32[] { (UInt32)dwAttributes, (UInt32)dwMask }, 8);
        }
    }
}
