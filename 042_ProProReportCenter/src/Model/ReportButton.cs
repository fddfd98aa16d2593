using System.Windows.Controls;

namespace Pro.ProReportCenter.Model
{
    /// <summary>
    /// 创建报告按钮：创建进行中（IsCreat）时不能再点
    /// </summary>
    public class ReportButton : Button
    {
        private bool _IsCreat;

        public bool IsCreat
        {
            get { return _IsCreat; }
            set { _IsCreat = value; IsEnabled = !value; }
        }
    }
}
