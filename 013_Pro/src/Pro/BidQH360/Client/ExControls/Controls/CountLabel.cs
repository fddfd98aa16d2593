using System.Windows.Controls;

namespace Pro.BidQH360.Client.ExControls.Controls
{
    /// <summary>
    /// 显示“已完成/总数”的标签（总数为 0 时不显示）：与竞价客户端的同一个标签（Number、Total）。
    /// </summary>
    public class CountLabel : Pro.BidShenma.Client.ExControls.Controls.CountLabel
    {
    }

    /// <summary>
    /// 带边框的文字标签（IsChecked 为三态的勾选）：与竞价客户端的同一个标签。
    /// </summary>
    public class BoxLabel : Pro.BidShenma.Client.ExControls.Controls.BoxLabel
    {
    }

    /// <summary>
    /// 细长的进度条（如云端文件夹下载的进度）。
    /// </summary>
    public class LineProgressBar : ProgressBar
    {
        public LineProgressBar()
        {
            Height = 6;
        }
    }
}
