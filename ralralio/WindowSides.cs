/*
 * Numbers the four window edges 0 to 3: left, right, top, bottom.
 */
namespace ralralio {
    internal enum WindowSides : int {
        Left = 0,
        Right = 1,
        Top = 2,
        Bottom = 3,
    }
}
