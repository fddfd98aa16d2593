/*
 * Mouse button states for the data grid, split into plain, Shift and Ctrl presses.
 */
namespace Pro.BidShenma.Client.Controls.DataGridView
{
    /// <summary>
    /// 鼠标枚举状态
    /// </summary>
    public enum DataGridMouseStatu
    {
        None = 0,
        Down = 1,
        Up = 2,
        ShiftDown = 3,
        ShiftUp = 4,
        CtrDown = 5,
        CtrUp = 6
    }
}
