using System;

namespace Pro.BidShenma.Client.Controls.GridTreeView
{
    /// <summary>
    /// 树控件多选类型
    /// </summary>
    public enum TreeViewSelectType
    {
        /// <summary>
        /// Zero makes Single the default value.
        /// </summary>
        Single = 0,//单选
        Multi = 1,//多选
        Mixed = 2//混合
    }
}
