/*
 * Manages the list of linked advertising accounts on a user control. Three buttons each run a
 * platform logon, register the resulting account with the service, and push an add entry through
 * the base class's SettingChanging. The handler subscribed to the base SettingChanged_Event builds
 * one list row per added item and refreshes the count label. Each row's events come back to
 * handlers here that delete, refresh or navigate. A deletion goes to the service before the row
 * and the setting are removed, and navigation leaves through Routed_Event as Routed messages
 * carrying the account ID.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using Pro.Log;
using Pro.API.Baidu;
using Pro.Common;
using MelriRio;
using Pro.ProjectInterfaces;
using Pro.DeskTopVip.UControl;
using Pro.RoutedProtocol;

namespace Pro.DeskTopVip {
    /// <summary>
    /// AccountManager.xaml 的交互逻辑
    /// </summary>
    public partial class AccountManager : UserControlTemplate {
        /// <summary>
        /// Wires the three platform buttons and subscribes to the base settings event; the button
        /// handlers never touch the list, since rows are added only by that event handler.
        /// </summary>
        public AccountManager() {
            InitializeComponent();
            But_Baidu.Click += new RoutedEventHandler( But_Baidu_Click );
            But_Sogou.Click += new RoutedEventHandler( But_Sogou_Click );
            But_QH360.Click += new RoutedEventHandler( But_QH360_Click );
            base.SettingChanged_Event += new SettingChanged_Event( AccountManager_SettingChanged_Event );
        }

        /// <summary>
        /// Baidu add flow: log on with an empty name and password and the true flag, stop on an
        /// error string or a null account, then register with the service. Unlike AddAccount, it
        /// also sends an AccountAdded Routed message to the desktop before SettingChanging.
        /// </summary>
        void But_Baidu_Click( object sender, RoutedEventArgs e ) {
            WServices.Account account = null;

            string error = AccountLogon.BaiduLogon( string.Empty, string.Empty, true, ref account );

            if( !( string.IsNullOrEmpty( error ) ) ) {
                MyLog.DeskTop.Print.Error( "[百度数据来源错误]" + error );
                MyMessageDialog.Show( "[百度数据来源错误]" + error );
                return;
            }

            if( account == null ) { return; }

            // The item is built before the service call, and after a successful AccountAdd only
            // accountUuid and state are copied back from the by-ref account.
            ISettingItem settingitem = new ISettingItem() {
                AccountID = account.accountId,
                AccountName = account.accountName,
                AccessToken = account.token,
                Platform = (PlatformType)account.platform,
                State = (StateType)account.state,
                AccountPassword = account.password
            };

            MyResultHeader result = ServiceManage.AccountAdd( ref account );

            switch( result.Code ) {
                case MyResultHeader.ErrorCode.Success:
                    ISettings iSettings = new ISettings();
                    iSettings.AddItem = new List<ISettingItem>();
                    // The service-assigned UUID serves as both CustomerId and AccountUuid;
                    // CustomerId later names the list row and identifies the account for deletion.
                    settingitem.CustomerId = settingitem.AccountUuid = account.accountUuid;
                    settingitem.State = (StateType)account.state;
                    iSettings.AddItem.Add( settingitem );
                    // The desktop receives the new item through Routed_Event before the settings
                    // change is pushed.
                    Routed_Event.Invoke( new Routed() { Navigation = NavigationType.DeskTop, Operation = OperationType.AccountAdded, Value = settingitem } );
                    base.SettingChanging( iSettings );
                    break;
                default:
                    MyLog.DeskTop.Print.Error( "[请求哟数据来源错误]：" + result.Message + " [错误代码：]" + result.Code );
                    MyMessageDialog.Show( "请确保百度账户信息正确并联网。", result );
                    break;
            }
        }
        /// <summary>
        /// 360 button: follows the same logon pattern as Baidu, then defers to AddAccount with
        /// "360" as the label used in failure messages.
        /// </summary>
        void But_QH360_Click( object sender, RoutedEventArgs e ) {
            WServices.Account account = null;

            string error = AccountLogon.QH360Logon( string.Empty, string.Empty, true, ref account );

            if( !( string.IsNullOrEmpty( error ) ) ) {
                MyLog.DeskTop.Print.Error( "[360数据来源错误]:" + error );
                MyMessageDialog.Show( "请确保360账户信息正确并联网。" );
                return;
            }

            if( account == null ) { return; }

            AddAccount( account, "360" );
        }
        /// <summary>
        /// Sogou button: the logon's error text is included in the dialog, and a null account with
        /// no error ends quietly.
        /// </summary>
        void But_Sogou_Click( object sender, RoutedEventArgs e ) {
            WServices.Account account = null;

            string error = AccountLogon.SogouLogon( string.Empty, string.Empty, true, ref account );

            if( !( string.IsNullOrEmpty( error ) ) ) {
                MyLog.DeskTop.Print.Error( "[搜狗数据来源错误]:" + error );
                MyMessageDialog.Show( "账户登陆/添加失败，请重试。\n错误信息:" + error );
                return;
            }

            if( account == null ) { return; }

            AddAccount( account, "搜狗" );
        }

        /// <summary>
        /// Adds an account a platform logon signed in to the service, then to the screen's settings.
        /// </summary>
        void AddAccount( WServices.Account account, string platform ) {
            ISettingItem settingitem = new ISettingItem() {
                AccountID = account.accountId,
                AccountName = account.accountName,
                AccessToken = account.token,
                Platform = (PlatformType)account.platform,
                State = (StateType)account.state,
                AccountPassword = account.password
            };

            // On any code other than Success the account is not added to the settings; the failure
            // is logged and shown with the result, and the message embeds the platform label, for
            // example "360".
            MyResultHeader result = ServiceManage.AccountAdd( ref account );

            switch( result.Code ) {
                case MyResultHeader.ErrorCode.Success:
                    settingitem.CustomerId = settingitem.AccountUuid = account.accountUuid;
                    ISettings iSettings = new ISettings() { AddItem = new List<ISettingItem>() { settingitem } };
                    base.SettingChanging( iSettings );
                    break;
                default:
                    MyLog.DeskTop.Print.Error( "[请求数据来源错误]：" + result.Message + " [错误代码：]" + result.Code );
                    MyMessageDialog.Show( "请确保" + platform + "账户信息正确并联网。", result );
                    break;
            }
        }

        /// <summary>
        /// Runs for every settings change, whether adds, removes or updates, but only AddItem
        /// entries create rows. Each new row is inserted at index 0, so the newest account appears
        /// first, and each item is also passed to AccountLogon.SetAccount.
        /// </summary>
        void AccountManager_SettingChanged_Event( ISettings iSettings ) {
            if( iSettings.AddItem != null ) {
                UUserItem user;
                foreach( ISettingItem item in iSettings.AddItem ) {
                    user = getUserItem( item );
                    LV_AccountList.Items.Insert( 0, user );
                    AccountLogon.SetAccount( item );
                }
            }
            // The count label is set through the Dispatcher, and it shows base.Settings.Count
            // rather than the number of rows in the list.
            this.Dispatcher.Invoke( new Action( () => {
                Label_AccountCount.Content = base.Settings.Count.ToString();
            } ) );
        }

        private void settingchanging( ISettings iSettings ) {
            base.SettingChanging( iSettings );
        }

        /// <summary>
        /// Copies the setting into a new row's model and subscribes this control's handlers to the
        /// row's five events, so every row's actions arrive at the handlers below. The row name is
        /// "Item" plus CustomerId, so a CustomerId of 42 gives "Item42".
        /// </summary>
        UUserItem getUserItem( ISettingItem settingitem ) {
            UUserItem uitem = new UUserItem();
            uitem.UserModel.AccountId = settingitem.AccountID;
            uitem.UserModel.AccountPassword = settingitem.AccountPassword;
            uitem.UserModel.AccountToken = settingitem.AccessToken;
            uitem.UserModel.CustomerId = settingitem.CustomerId;
            uitem.UserModel.State = settingitem.State;
            uitem.UserModel.Platform = settingitem.Platform;
            uitem.UserModel.AccountName = settingitem.AccountName;
            uitem.Name = "Item" + settingitem.CustomerId;
            uitem.UserItemRemove_Event += new UUserItem.UserItemRemove( uitem_UserItemRemove_Event );
            uitem.UserItemUpdate_Event += new UUserItem.UserItemUpdate( uitem_UserItemUpdate_Event );
            uitem.UserItemGotoManage_Event += new UUserItem.UserItemGotoManage( uitem_UserItemGotoManage_Event );
            uitem.UserItemGotoBidding_Event += new UUserItem.UserItemGotoBidding( uitem_UserItemGotoBidding_Event );
            uitem.UserItemLogin_Event += new UUserItem.UserItemLogin( uitem_UserItemLogin_Event );

            return uitem;
        }

        /// <summary>
        /// Deletion asks for confirmation, then calls AccountDelete with CustomerId. Only on
        /// Success does it remove the row and push a RemoveItem setting; a failed call leaves both
        /// the list and the settings unchanged.
        /// </summary>
        private void uitem_UserItemRemove_Event( UserItemModel model ) {
            if( model == null ) { return; }

            if( MessageDialog.Show( "确认删除“" + model.AccountName + "”吗？", "是否删除？", MessageBoxButton.YesNo ) != MessageBoxResult.Yes ) { return; }

            ISettings iSettings = new ISettings();

            MyResultHeader result = ServiceManage.AccountDelete( model.CustomerId );

            if( result.Code != MyResultHeader.ErrorCode.Success ) {
                MyLog.DeskTop.Print.Error( "[请求数据来源错误]：" + result.Message + " [错误代码：]" + result.Code );
                MyMessageDialog.Show( "解绑账户操作过程中，发生未知的错误。", result );
                return;
            }

            iSettings.RemoveItem = new List<ISettingItem>();
            iSettings.RemoveItem.Add( new ISettingItem() {
                CustomerId = model.CustomerId,
                AccountID = model.AccountId,
                AccountName = model.AccountName,
                Platform = model.Platform,
                State = model.State
            } );

            // The row is found by AccountId, not CustomerId, and only the first match is removed.
            // If no row matches, the removal setting is still sent.
            UUserItem item = null;
            foreach( UUserItem i in LV_AccountList.Items ) {
                if( i.UserModel.AccountId == model.AccountId ) {
                    item = i;
                    break;
                }
            }
            if( item != null ) {
                LV_AccountList.Items.Remove( item );
            }

            base.SettingChanging( iSettings );
        }

        /// <summary>
        /// Refresh reruns the platform logon with the stored account name, an empty password and
        /// the false flag, then reuses CustomerId as the UUID before sending the account to
        /// AccountUpdate. For Sogou the handler returns before any service call.
        /// </summary>
        private void uitem_UserItemUpdate_Event( UserItemModel model ) {
            if( model == null ) { return; }
            WServices.Account account = null;
            switch( model.Platform ) {
                case PlatformType.BAIDU:
                    string berror = AccountLogon.BaiduLogon( model.AccountName, string.Empty, false, ref account );
                    if( !( string.IsNullOrEmpty( berror ) ) ) {
                        MyLog.DeskTop.Print.Error( "[请求数据来源错误]:" + berror );
                        MyMessageDialog.Show( "请确保360账户信息正确并联网。" );
                        return;
                    }
                    if( account == null ) { return; }
                    // The Baidu branch updates only the service; no settings update is pushed
                    // here.
                    account.accountUuid = model.CustomerId;
                    break;
                case PlatformType.QH360:
                    string qherror = AccountLogon.QH360Logon( model.AccountName, string.Empty, false, ref account );
                    if( !( string.IsNullOrEmpty( qherror ) ) ) {
                        MyLog.DeskTop.Print.Error( "[请求数据来源错误]:" + qherror );
                        MyMessageDialog.Show( "请确保360账户信息正确并联网。" );
                        return;
                    }
                    if( account == null ) { return; }
                    account.accountUuid = model.CustomerId;
                    // The 360 branch also pushes an UpdateItems setting with the refreshed token
                    // and state, before the shared service update below.
                    ISettingItem settingitem = new ISettingItem() {
                        AccountID = account.accountId,
                        AccountName = account.accountName,
                        AccessToken = account.token,
                        Platform = (PlatformType)account.platform,
                        State = (StateType)account.state,
                        AccountPassword = account.password
                    };
                    settingitem.CustomerId = settingitem.AccountUuid = account.accountUuid;
                    ISettings iSettings = new ISettings() { UpdateItems = new List<ISettingItem>() { settingitem } };
                    base.SettingChanging( iSettings );
                    break;
                case PlatformType.SOGOU:
                    return;
            }
            // Reached by the Baidu and 360 branches once the logon has produced a non-null
            // account.
            ServiceManage.AccountUpdate( account );
        }

        private void uitem_UserItemLogin_Event( UserItemModel model ) {
            if( model == null ) { return; }
            switch( model.Platform ) {
                case PlatformType.BAIDU:
                    break;
                case PlatformType.SOGOU:
                    break;
                case PlatformType.QH360:
                    break;
                default: break;
            }
        }

        /// <summary>
        /// Opens the platform's station view for the row's AccountId through Routed_Event; platform
        /// values outside the three cases do nothing.
        /// </summary>
        private void uitem_UserItemGotoManage_Event( PlatformType platform, UserItemModel item ) {
            switch( platform ) {
                case PlatformType.BAIDU:
                    Routed_Event.Invoke( new Routed() { Navigation = NavigationType.DeskTopVip, Operation = OperationType.BaiduStationByID, Value = item.AccountId } );
                    return;
                case PlatformType.SOGOU:
                    Routed_Event.Invoke( new Routed() { Navigation = NavigationType.DeskTopVip, Operation = OperationType.SogouStationDetailByID, Value = item.AccountId } );
                    return;
                case PlatformType.QH360:
                    Routed_Event.Invoke( new Routed() { Navigation = NavigationType.DeskTopVip, Operation = OperationType.QH360StationByID, Value = item.AccountId } );
                    return;
            }
        }

        /// <summary>
        /// Routes to the platform's bidding view for the row's AccountId, in the same way
        /// GotoManage routes to the station views.
        /// </summary>
        private void uitem_UserItemGotoBidding_Event( PlatformType platform, UserItemModel item ) {
            switch( platform ) {
                case PlatformType.BAIDU:
                    if( Routed_Event != null ) {
                        Routed_Event.Invoke( new Routed() { Navigation = NavigationType.DeskTopVip, Operation = OperationType.BaiduBiddingByID, Value = item.AccountId } );
                    }
                    return;
                case PlatformType.SOGOU:
                    Routed_Event.Invoke( new Routed() { Navigation = NavigationType.DeskTopVip, Operation = OperationType.SogouBiddingDetailByID, Value = item.AccountId } );
                    return;
                case PlatformType.QH360:
                    Routed_Event.Invoke( new Routed() { Navigation = NavigationType.DeskTopVip, Operation = OperationType.QH360BiddingByID, Value = item.AccountId } );
                    return;
            }
        }
    }
}
