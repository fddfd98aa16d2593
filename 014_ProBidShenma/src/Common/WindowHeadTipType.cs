/*
 * Kinds of window-head tip: TabSetting is 0 and OptionalOption 1.
 */
namespace Pro.BidShenma.Common
{
    public enum WindowHeadTipType
    {
        TabSetting,
        /// <summary>标签设置窗口上“可选项”的提示。</summary>
        OptionalOption
    }
}
