using System.Windows;

namespace Pro.BidShenma.Client.Controls.DataGridView.CellModel
{
    /// <summary>
    /// 基础数据单编辑状态标识
    /// </summary>
    public enum TagType
    {
        /// <summary>
        /// Marks a row's pending edit until changes are saved.
        /// </summary>
        None = 0, //无状态
        Add = 1, //新增状态
        Update = 2, //修改状态
        Delete = 3 //删除状态

    }
}
