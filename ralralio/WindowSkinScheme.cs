/*
 * Public choice between a sizable skin scheme (0) and a fixed one (1).
 */
namespace ralralio {
    public enum WindowSkinScheme : int {
        Sizable = 0,
        Fixed = 1,
    }
}
