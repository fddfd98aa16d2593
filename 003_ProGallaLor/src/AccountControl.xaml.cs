/*
 * Code-behind for the account panel. It owns a VAccountControlModel and exposes it as the
 * DataContext. Whenever the settings-changed event fires, it rebuilds the model's account list. A
 * command carrying a chosen account item is handed to the model, which switches the view from the
 * list to that account's check details. The model is created in the constructor before the event
 * is hooked, so the handler can always call Model.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pro.ProjectInterfaces;
using Pro.GallaLor.Model;

namespace Pro.GallaLor
{
    /// <summary>
    /// AccountControl.xaml 的交互逻辑
    /// </summary>
    public partial class AccountControl : UserControlTemplate
    {
        /// <summary>
        /// 视图模型
        /// </summary>
        private VAccountControlModel model;
        /// <summary>
        /// Replacing the model also replaces the DataContext, so XAML bindings follow the new
        /// instance; writing the field directly would leave the view bound to the old one.
        /// </summary>
        public VAccountControlModel Model
        {
            get
            {
                return model;
            }
            set
            {
                model = value;
                this.DataContext = value;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public AccountControl()
        {
            // InitializeComponent runs first so the named XAML elements exist before the model
            // becomes the DataContext and the event is subscribed.
            InitializeComponent();
            Model = new VAccountControlModel();
            this.SettingChanged_Event += new SettingChanged_Event(MainControl_SettingChanged_Event);
        }

        #region 锚点方法    
        
            /// <summary>
            /// 账户配置更新消息反馈方法
            /// </summary>
            /// <param name="iSettings"></param>
        void MainControl_SettingChanged_Event(ISettings iSettings)
        {
            // The list is rebuilt from the control's whole Settings collection, not from the
            // added, removed or updated items carried by iSettings.
            Model.RefreshAccountList(this.Settings);

            if (iSettings.AddItem != null)
            {
                foreach (ISettingItem acount in iSettings.AddItem)
                {
                }
            }

            if (iSettings.RemoveItem != null)
            {
                foreach (ISettingItem acount in iSettings.RemoveItem)
                {
                }
            }

            if (iSettings.UpdateItems != null)
            {
                foreach (ISettingItem acount in iSettings.UpdateItems)
                {
                }
            }
        }

        #endregion
        #region 命令绑定
        /// <summary>
        /// 复写命令绑定能否被状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// 切换体检账户
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {

            // A parameter that is not a VAccountItemModel becomes null here, and
            // InitAccountPhysical reads m.AccountName first, so it would throw
            // NullReferenceException.
            VAccountItemModel m= e.Parameter as VAccountItemModel;
            Model.InitAccountPhysical(m);
        }
        #endregion
    }
}
