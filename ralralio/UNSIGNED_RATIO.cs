/*
 * Numerator and denominator pair laid out like the Win32 UNSIGNED_RATIO struct.
 */
namespace ralralio {
    public struct UNSIGNED_RATIO {
        public int uiNumerator;
        public int uiDenominator;
    }
}
