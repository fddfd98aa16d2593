/*
 * Shows the signed-in account's other identities as a row of buttons and switches to whichever one
 * is clicked. DataSource builds an IdentityItem for each other user entry, sorts the items by name
 * and passes them to LoadData, which makes one button per item. DataSource also keeps the
 * ToggleButton that opened the panel. Btn_Click calls the identity-change API on a background
 * task. Its continuation replaces AppGlobal.CurrentUser, refreshes rights and account lists,
 * stores the organisation locally and raises SetLoginName. The toggle is disabled during the
 * switch, then unchecked and re-enabled whatever the outcome.
 */
using Jwsem.MainSDK.V2;
using Jwsem.MainSDK.V2.MyModels.User;
using ApiStatusV2 = Jwsem.MainSDK.V2.MyEnums.ResutStatus;
using static Pro.BidQH360.Common.BidQH360Log.Common;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.Common;
using Pro.Bidding.SQLite;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Imaging;

namespace Pro.BidQH360.Client.BidSystem
{
    /// <summary>
    /// ChangeIdentity.xaml 的交互逻辑
    /// </summary>
    public partial class ChangeIdentity : UserControl
    {
        /// <summary>
        /// Raised after a successful switch, from the task continuation rather than through
        /// InvokeHelper.
        /// </summary>
        public Action SetLoginName;
        /// <summary>
        /// Set by DataSource only after the list loads, and disabled then reset by Btn_Click, so
        /// DataSource must run before any button is clicked.
        /// </summary>
        ToggleButton toggle = null;
        public ChangeIdentity()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        public void DataSource(ToggleButton toggle)
        {
            try
            {
                // Entries are filtered by Uid to leave out the current identity, so only switch
                // targets appear; the null fallback below gives an empty list and thus no buttons.
                var lsUser = AppGlobal.CurrentUser.Users.FindAll(a => a.Uid != AppGlobal.CurrentUser.Uid);
                if (lsUser == null)
                    lsUser = new List<Jwsem.MainSDK.V2.MyModels.User.MUserCacheItem>();
                List<IdentityItem> ls = new List<IdentityItem>();
                foreach (var item in lsUser)
                {
                    IdentityItem user = new IdentityItem();
                    user.SetUid(item.Uid);
                    user.SetRole(item.Role);
                    user.SetGid(item.Gid);
                    // A role other than these three matches no case, so its item keeps the default
                    // name and picture but is still added.
                    switch (item.Role)
                    {
                        case UserRole.Agency:
                            user.UserName = item.AgName;
                            user.RolePic = this.Resources[Res.Agency] as BitmapImage;
                            user.SetScreenText(Res.O);
                            break;
                        case UserRole.Enterprice:
                            user.UserName = Res.EnterpriseStr;
                            user.RolePic = this.Resources[Res.Enterprise] as BitmapImage;

                            user.SetScreenText(Res.O);
                            break;
                        case UserRole.Expert:
                            user.UserName = item.AgName;
                            user.RolePic = this.Resources[Res.Expert] as BitmapImage;
                            user.SetScreenText(Res.O);
                            break;
                    }
                    ls.Add(user);
                }
                // The items are ordered by GetUserNameAgUserName using string CompareTo, so the
                // button order follows that name.
                ls.Sort(new Comparison<IdentityItem>((x, y) => x.GetUserNameAgUserName().CompareTo(y.GetUserNameAgUserName())));
                LoadData(ls);
                // The toggle is stored only after a successful load; the catch below resets it to
                // null.
                this.toggle = toggle;
            }
            catch (Exception ex)
            {
                Print.Error(ex);
                this.toggle = null;
            }
        }
        /// <summary>
        /// 加载角色
        /// </summary>
        void LoadData(List<IdentityItem> list)
        {
            try
            {
                // Clearing first lets DataSource run again without duplicating buttons.
                StackPanel_Content.Children.Clear();
                foreach (var item in list)
                {
                    Button btn = new Button();
                    btn.ToolTip = item.UserName;
                    // The DataContext carries the item so that Btn_Click can recover which
                    // identity was chosen.
                    btn.DataContext = item;
                    btn.Click += Btn_Click;
                    StackPanel_Content.Children.Add(btn);
                }
            }
            catch (Exception e)
            {
                Print.Error("添加角色失败", e);
            }
        }

        /// <summary>
        /// 选择角色后点击事件
        /// 切换身份
        /// </summary>
        private void Btn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var selectitem = (sender as Button).DataContext as IdentityItem;
                if (selectitem == null)
                    return;

                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.底部右侧用户, 2009000, string.Format(Res.V2DXfXKDjNotificationXaml, selectitem.UserName), "");
                // A switch is refused while an account task is running: the warning is shown and
                // the toggle is left untouched.
                if (AppGlobal.CheckAccountTaskRuning())
                {
                    SetRunngingInfo(Res.ChangeUserInfoFailCancelSended);
                    return;
                }
                // The toggle is disabled before the task starts so a second switch cannot begin;
                // the continuation's finally re-enables it.
                toggle.IsEnabled = false;

                Task<MUserCache> task = new Task<MUserCache>(() =>
                {
                    try
                    {
                        MUserCache outrs;
                        // A non-OK status shows a warning and returns null, and an exception also
                        // returns null, so the task does not fault and a.Result is safe to read in
                        // the continuation.
                        var res = APIServiceV2.ChangeUserIdentity(selectitem.GetIdentityKey(), out outrs);
                        if (res.status != ApiStatusV2.OK)
                        {
                            SetRunngingInfo(Res.AgChangeUserInfoFailTryAgainXaml);
                            return null;
                        }
                        return outrs;

                    }
                    catch (Exception ex)
                    {
                        Print.Error(ex);
                        return null;
                    }
                });
                task.ContinueWith((a) =>
                {
                    try
                    {
                        // A null result ends here, but the finally block still unchecks and
                        // re-enables the toggle.
                        if (a == null || a.Result == null)
                            return;
                        AppGlobal.CurrentUser = a.Result;
                        // This reads the new CurrentUser, so it must follow the assignment above.
                        DBKey.UserNameIndex = AppGlobal.CurrentUser.Uid;
                        AppGlobal.UpdateUserRight();
                        AppGlobal.FreshAccountList();
                        AppGlobal.UserAccountChanger?.Invoke();
                        //保存当前身份
                        var localitem = Jw.Login.V4.Config.GetUserLocalItem(AppGlobal.CurrentUser.Mobile.ToLower());
                        if (localitem != null)
                        {
                            localitem.OrgId = AppGlobal.CurrentUser.Gid;
                            Jw.Login.V4.Config.SetUserLocalItem(localitem);
                        }
                        SetLoginName?.Invoke();
                    }
                    catch (Exception ex)
                    {
                        Print.Error("获取完整名称失败", ex);
                    }
                    finally
                    {
                        // The toggle is touched through InvokeHelper on this control because the
                        // continuation runs as part of the task.
                        InvokeHelper.Invoke(this, new Action(() =>
                         {
                             toggle.IsChecked = false;
                             toggle.IsEnabled = true;
                         }));
                    }
                });
                // The task is created cold, so it starts only here, after the continuation is
                // attached.
                task.Start();
            }
            catch (Exception ex)
            {
                Print.Error(ex);
            }
        }
        /// <summary>
        /// 设置状态字符串
        /// </summary>

        private void SetRunngingInfo(string strmsg)
        {
            // The dialog goes through InvokeHelper because this method is called both from the
            // click handler and from inside the background task.
            InvokeHelper.Invoke(this, () =>
            {
                MessageDialog.Show(strmsg, Res.PreferWarning);
            });
        }
    }
}
