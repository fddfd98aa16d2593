using System.Windows.Controls;
using Pro.ProjectInterfaces;

namespace Pro.ProPreventMaliciousClick.Control
{
    /// <summary>
    /// 防护设置的一步：部署代码
    /// </summary>
    public partial class DeployCode : UserControl
    {
        /// <summary>
        /// 代码所属的账户
        /// </summary>
        public ISettingItem currentAccount;

        public DeployCode()
        {
            InitializeComponent();
        }
    }
}
