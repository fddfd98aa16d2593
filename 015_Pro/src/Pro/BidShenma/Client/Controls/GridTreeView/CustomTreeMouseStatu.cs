/*
 * Mouse button states for the custom tree, with None as the zero default.
 */
namespace Pro.BidShenma.Client.Controls.GridTreeView
{
    /// <summary>
    /// 鼠标枚举状态
    /// </summary>
    public enum CustomTreeMouseStatu
    {
        None = 0,
        Down = 1,
        Up = 2,
    }
}
