/*
 * Mirrors the Win32 NCCALCSIZE_PARAMS layout: three RECTs, then a pointer to WINDOWPOS.
 */
namespace ralralio {
    using System;

    internal struct NCCALCSIZE_PARAMS {
        public RECT rect0;
        public RECT rect1;
        public RECT rect2;
        public IntPtr lppos;
    }
}
