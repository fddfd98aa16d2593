using System.Windows.Controls;
using Pro.ProjectInterfaces;

namespace Pro.ProPreventMaliciousClick.Control
{
    /// <summary>
    /// 防护设置的一步：IP排除
    /// </summary>
    public partial class ExcludeIp : UserControl
    {
        /// <summary>
        /// 排除IP所属的账户 ID
        /// </summary>
        public string accountId;

        public ExcludeIp()
        {
            InitializeComponent();
        }
    }
}
