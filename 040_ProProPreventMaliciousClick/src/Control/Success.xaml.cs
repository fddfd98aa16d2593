using System.Windows.Controls;
using Pro.ProjectInterfaces;

namespace Pro.ProPreventMaliciousClick.Control
{
    /// <summary>
    /// 防护设置的一步：完成
    /// </summary>
    public partial class Success : UserControl
    {

        public Success()
        {
            InitializeComponent();
        }
    }
}
