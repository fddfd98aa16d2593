/*
 * Puts the account editor and the physical editor from MCenter into two containers and keeps them
 * in step. While a physical run is in progress, account switching is locked, and switching
 * accounts clears the physical data. Setting changes raised through the inherited
 * SettingChanged_Event are passed item by item to MyClass. The editors are attached, and the
 * MCenter events subscribed, only on the first Loaded.
 */
using Pro.Common;
using Pro.ProjectInterfaces;
using Pro.GallaLor.MyEnum;
using System.Windows;
using System.Windows.Controls;
using Pro.GallaLor.Control;
using Pro.GallaLor.Common;
using Pro.GallaLor.Control.Manager;

namespace Pro.GallaLor
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : UserControlTemplate
    {
        /// <summary>
        /// Guards the Loaded handler, because WPF can raise Loaded again when the control is
        /// re-attached to the visual tree. Without this flag, each MCenter handler would be
        /// subscribed once more on every Loaded and the editors added again.
        /// </summary>
        bool isLoaded = false;//判断是否已经加载

        public MainWindow()
        {
            this.InitializeComponent();
            //初始化界面
            SettingChanged_Event += new SettingChanged_Event(this.MainControl_SettingChanged_Event);//设置委托
            // Wiring the editors is deferred to Loaded and guarded by isLoaded. Only the settings
            // handler is attached at construction.
            this.Loaded += new RoutedEventHandler(this.AccountControl_Loaded);
        }
        /// <summary>
        /// 加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AccountControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (!this.isLoaded)
            {
                this.isLoaded = true;
                AccountInfo control = MCenter.AccountCenter.GetEditor();
                GallaLor.Control.Manager.Physical physical = MCenter.PhysicalCenter.GetEditor();
                //订阅物理化状态发生修改事件
                MCenter.PhysicalCenter.StateChanged += new DelegatePhysicalStateChanged(PhysicalCenter_StateChanged);
                //订阅账户发生更改事件
                MCenter.AccountCenter.AccountChanged += new DelegatePhysicalStateChanged(AccountCenter_AccountChanged);

                // The editors become visible only here. The handlers below reach the centres
                // through MCenter, not through these locals.
                this.Left_Container.Children.Add(control);
                this.Physical_Container.Children.Add(physical);
            }
        }
        /// <summary>
        /// 账号选择发生变化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        void AccountCenter_AccountChanged(object sender, PhysicalStateChangedArgs arg)
        {
            // Runs on every account change, so physical data shown for the previous account is
            // cleared after switching.
            MCenter.PhysicalCenter.ClearData();
        }
        /// <summary>
        /// 物理化状态发生修改时的处理事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        void PhysicalCenter_StateChanged(object sender, PhysicalStateChangedArgs arg)
        {
            // Only PhyIng locks account selection, and Hide, Loading, Ready and Complete unlock
            // it. Any other value of arg.State leaves CanAccountChange as it was.
            switch (arg.State)
            {
                case PhyState.PhyIng:
                    //物理化 时 不允许选择账户
                    MCenter.AccountCenter.CanAccountChange = false;
                    break;
                case PhyState.Hide:
                case PhyState.Loading:
                case PhyState.Ready:
                case PhyState.Complete:
                    //非物理化 时 允许选择账户
                    MCenter.AccountCenter.CanAccountChange = true;
                    break;
            }
        }
        /// <summary>
        /// 设置修改时
        /// </summary>
        /// <param name="iSettings"></param>
        private void MainControl_SettingChanged_Event( ISettings iSettings )
        {
            // Additions, removals and updates are applied in that order. A null list is skipped,
            // and an empty list does nothing.
            if ( iSettings.AddItem != null )
            {
                foreach ( ISettingItem item in iSettings.AddItem )
                {
                    GallaLor.Common.MyClass.AddSettingItem( item );
                }
            }
            if ( iSettings.RemoveItem != null )
            {
                foreach ( ISettingItem item in iSettings.RemoveItem )
                {
                    GallaLor.Common.MyClass.RemoveSettingItem( item );
                }
            }

            if ( iSettings.UpdateItems != null )
            {
                foreach ( ISettingItem item in iSettings.UpdateItems )
                {
                    GallaLor.Common.MyClass.UpdateSettingItem( item );
                }
            }
        }
    }
}
