/*
 * Attribute selector for SetWindowThemeAttribute, with WTA_NONCLIENT (1) as its only member.
 */
namespace ralralio {
    internal enum WindowThemeAttributeType : int {
        WTA_NONCLIENT = 1,
    }
}
