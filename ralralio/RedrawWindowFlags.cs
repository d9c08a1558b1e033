/*
 * Bit flags for the Win32 RedrawWindow call.
 */
using System;

namespace ralralio {
    /// <summary>
    /// Each member is a distinct bit, so callers combine them with bitwise OR.
    /// </summary>
    [Flags]
    internal enum RedrawWindowFlags : uint {
        RDW_INVALIDATE = 0x0001,
        RDW_INTERNALPAINT = 0x0002,
        RDW_ERASE = 0x0004,
        RDW_VALIDATE = 0x0008,
        RDW_NOINTERNALPAINT = 0x0010,
        RDW_NOERASE = 0x0020,
        RDW_NOCHILDREN = 0x0040,
        RDW_ALLCHILDREN = 0x0080,
        RDW_UPDATENOW = 0x0100,
        RDW_ERASENOW = 0x0200,
        /// <summary>
        /// Together with RDW_INVALIDATE, this also repaints the non-client frame.
        /// </summary>
        RDW_FRAME = 0x0400,
        RDW_NOFRAME = 0x0800,
    }
}
