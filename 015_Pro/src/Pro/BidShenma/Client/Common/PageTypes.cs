using System;
using System.Collections.ObjectModel;
using Pro.BidShenma.Common;

namespace Pro.BidShenma.Client.Common
{
    /// <summary>页面提示的结果：成功的提示为绿色，其余为红色。</summary>
    public enum EResultCode
    {
        Success = 0,
        Fail = 1
    }

    /// <summary>主界面上可以相互让位的区域（同一时间只显示一个）。</summary>
    public enum MainFormBaseControlStackPaneEnum
    {
        None = 0,
        /// <summary>账户数据的下载进度。</summary>
        aProgressBarMainSearch = 1
    }

    /// <summary>要显示（ViewOrLogin 为 true）或收起的区域。</summary>
    public class ControlEachOtherParam
    {
        public int StackPanelId { get; set; }

        public bool ViewOrLogin { get; set; }
    }

    /// <summary>
    /// 主界面区域之间的让位：一个区域要显示时通知其余区域（订阅 StackPaneChanged 的）收起。
    /// </summary>
    public static class ControlEachOtherManager
    {
        public static event Action<ControlEachOtherParam> StackPaneChanged;

        public static void ControlStackPaneEntity(ControlEachOtherParam param)
        {
            if (param == null) return;
            StackPaneChanged?.Invoke(param);
        }
    }

    /// <summary>埋点的功能编号。</summary>
    public static class EFCodes
    {
        /// <summary>关键词列表右键菜单的功能编号。</summary>
        public enum BiddingKeywordMenuListEFCode : long
        {
            上线计划 = 5001000L,
            下线计划 = 5002000L,
            上线推广组 = 5003000L,
            暂停推广组 = 5004000L,
            账户预算 = 5005000L
        }
    }

    /// <summary>
    /// 关键词竞价页底部的四组快捷菜单：Init 时按功能排好各项（编号即各菜单处理里的分支）。
    /// </summary>
    public class QuickMenuCache
    {
        public ObservableCollection<CommonControlItem> LeftMenu { get; } = new ObservableCollection<CommonControlItem>();

        public ObservableCollection<CommonControlItem> SecondMenu { get; } = new ObservableCollection<CommonControlItem>();

        public ObservableCollection<CommonControlItem> ThirdMenu { get; } = new ObservableCollection<CommonControlItem>();

        public ObservableCollection<CommonControlItem> FourthMenu { get; } = new ObservableCollection<CommonControlItem>();

        public void Init()
        {
            Fill(LeftMenu, "导出关键词", "导出报表", "导入规则", "规则备份明细", "规则备份");
            Fill(SecondMenu, "选中关键词", "批量操作（计划）", "批量操作");
            Fill(ThirdMenu, "关键词", "匹配方式", "启用", "暂停", "替换关键词", "标签备份明细", "标签备份");
            Fill(FourthMenu, "出价设置", "出价备份明细", "出价备份", "修改出价");
        }

        private static void Fill(ObservableCollection<CommonControlItem> menu, params string[] texts)
        {
            menu.Clear();
            for (int i = 0; i < texts.Length; i++) menu.Add(new CommonControlItem { Id = i, Text = texts[i] });
        }
    }
}
