using System.Windows.Controls;
using Pro.ProjectInterfaces;

namespace Pro.ProPreventMaliciousClick.Control
{
    /// <summary>
    /// 防护设置的一步：设置规则
    /// </summary>
    public partial class SetRule : UserControl
    {
        /// <summary>
        /// 规则所属的账户 ID
        /// </summary>
        public string accountID;

        public SetRule()
        {
            InitializeComponent();
        }
    }
}
