/*
 * Mirrors the Win32 MINMAXINFO structure with sequential layout so it can be marshalled from
 * native memory, which means the five POINT fields must stay in this order.
 */
using System.Runtime.InteropServices;

namespace ralralio
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct MINMAXINFO
    {
        public POINT ptReserved;
        public POINT ptMaxSize;
        public POINT ptMaxPosition;
        public POINT ptMinTrackSize;
        public POINT ptMaxTrackSize;

        /// <summary>
        /// Leaves out the reserved point.
        /// </summary>
        public override string ToString()
        {
            return
                $"MaxSize = {ptMaxSize.ToString()}, MaxPosition = {ptMaxPosition.ToString()}, MinTrackSize = {ptMinTrackSize.ToString()}, MaxTrackSize = {ptMaxTrackSize.ToString()}";
        }
    }
}
