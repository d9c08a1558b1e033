/*
 * Single-bit flags that UxTheme packs into the WTA_NONCLIENT block as both values and mask.
 */
using System;

namespace ralralio {
    [Flags]
    internal enum WindowThemeNonClientAttributeFlags : uint {
        WTNCA_NODRAWCAPTION = 0x00000001,
		WTNCA_NODRAWICON    = 0x00000002,
		WTNCA_NOSYSMENU     = 0x00000004,
		WTNCA_NOMIRRORHELP  = 0x00000008,
    }
}
