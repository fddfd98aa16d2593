using System.Windows.Controls;
using Pro.ProjectInterfaces;

namespace Pro.ProPreventMaliciousClick.Control
{
    /// <summary>
    /// 防护设置的一步：白名单
    /// </summary>
    public partial class WhiteList : UserControl
    {

        public WhiteList()
        {
            InitializeComponent();
        }
    }
}
