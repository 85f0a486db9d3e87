/*
 * Six docking positions for IServiceContainer.AddDockPanel, including floating and fill.
 */
namespace Belnevan.UIService
{
    /// <summary>
    /// 停靠窗体的枚举类型
    /// </summary>
    public enum MyDockingStyle
    {
        Float,
        Top,
        Bottom,
        Left,
        Right,
        Fill
    }
}
