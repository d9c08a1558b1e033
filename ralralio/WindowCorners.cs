/*
 * Numbers the four window corners 0 to 3, clockwise from top-left.
 */
namespace ralralio {
    internal enum WindowCorners : int {
        TopLeft = 0,
        TopRight = 1,
        BottomRight = 2,
        BottomLeft = 3,
    }
}
