using System.Windows.Controls;
using Pro.ProjectInterfaces;

namespace Pro.ProPreventMaliciousClick.Control
{
    /// <summary>
    /// 防护设置的一步：确认推广网站
    /// </summary>
    public partial class ConfirmSites : UserControl
    {

        public ConfirmSites()
        {
            InitializeComponent();
        }
    }
}
