/*
 * Shows the logged-in user's other cached identities as buttons and switches the session to the
 * one clicked. DataSource drops the current user, turns each remaining cache entry into an
 * IdentityItem, sorts them by role, draws one button each and remembers the toggle button that
 * opened the panel. A click checks that no account task is running, disables that toggle and runs
 * SwitchUser on a background task. OnSwitchUserCompleted then installs the returned user globally,
 * refreshes rights, accounts and saved login data, and re-enables the toggle whatever the outcome.
 * DataSource must run before any click, because the click handler uses the stored toggle.
 */
using IdentitySwitchModels;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.BidShenma.Common;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Runtime.CompilerServices;

#pragma warning disable 1591
namespace Pro.BidShenma.Client.BidSystem
{
    /// <summary>
    /// ChangeIdentity.xaml 的交互逻辑
    /// </summary>
    public partial class ChangeIdentity : UserControl
    {
        /// <summary>
        /// Callback run at the end of a successful switch; it is invoked on the continuation's
        /// thread, not through InvokeHelper.
        /// </summary>
        public Action SetLoginName;
        /// <summary>
        /// The toggle that opened this panel; DataSource sets it, a switch disables it, and the
        /// completion handler resets it.
        /// </summary>
        ToggleButton toggleButton;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ChangeIdentity()
        {
            toggleButton = null;
            InitializeComponent();
        }

        #region 切换身份时
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DataSource(ToggleButton toggle)
        {
            // On any failure the stored toggle is cleared, so a toggle from an earlier call is not
            // kept.
            try
            {
                //用户缓存
                List<Jwsem.MainSDK.V2.MyModels.User.MUserCacheItem> list = AppGlobal.CurrentUser.Users.FindAll(delegate (Jwsem.MainSDK.V2.MyModels.User.MUserCacheItem data)
                {
                    // Keeps every cached user except the one logged in; cache uids 5, 7 and 9 with
                    // current uid 7 give entries for 5 and 9.
                    return data.Uid != AppGlobal.CurrentUser.Uid;
                });
                if (list == null) list = new List<Jwsem.MainSDK.V2.MyModels.User.MUserCacheItem>();

                List<IdentityItem> roles = new List<IdentityItem>();
                foreach (Jwsem.MainSDK.V2.MyModels.User.MUserCacheItem item in list)
                {
                    var role = new IdentityItem();
                    role.SetUid(item.Uid);
                    role.SetRole(item.Role);
                    role.SetGroupId(item.Gid);
                    // Only Agent, GroupSupervisor and Employee get a name, picture and status, and
                    // a supervisor gets a fixed label instead of AgName; any other role is still
                    // added, with UserName, RolePic and status text left null. Each picture comes
                    // from this control's resources, and the as cast yields null if the resource
                    // is missing or of another type.
                    switch (item.Role)
                    {
                        case Jwsem.MainSDK.V2.UserRole.Agent:
                            {
                                role.UserName = item.AgName;
                                role.RolePic = this.Resources["leadBitmap"] as System.Windows.Media.Imaging.BitmapImage;
                                role.SetStatusText("正常");
                                break;
                            }
                        case Jwsem.MainSDK.V2.UserRole.GroupSupervisor:
                            {
                                role.UserName = "竞价主管";
                                role.RolePic = this.Resources["leaderBitmap"] as System.Windows.Media.Imaging.BitmapImage;
                                role.SetStatusText("正常");
                                break;
                            }
                        case Jwsem.MainSDK.V2.UserRole.Employee:
                            {
                                role.UserName = item.AgName;
                                role.RolePic = this.Resources["staffBitmap"] as System.Windows.Media.Imaging.BitmapImage;
                                role.SetStatusText("正常");
                                break;
                            }
                    }
                    roles.Add(role);
                }
                // Orders by the UserRole enum's comparison; List.Sort is not stable, so identities
                // with the same role can come out in any order.
                roles.Sort((x, y) => x.GetRole().CompareTo(y.GetRole()));


                DrawButtons(roles);

                toggleButton = toggle;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Controls.Print.Error(ex);

                toggleButton = null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawButtons(List<IdentityItem> list)
        {
            try
            {
                // Clearing first means a repeated DataSource call replaces the buttons instead of
                // adding to them.
                this.StackPanel_Content.Children.Clear();

                foreach (IdentityItem role in list)
                {
                    Button button = new Button();
                    button.ToolTip = role.UserName;
                    // The item rides on DataContext so Button_Click can tell which identity was
                    // chosen; the tooltip shows its name.
                    button.DataContext = role;
                    button.Click += Button_Click;
                    this.StackPanel_Content.Children.Add(button);
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Controls.Print.Error("DrawButtons", ex);
            }
        }

        /// <summary>
        /// 切换身份
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clicks from anything other than a Button carrying an IdentityItem are ignored.
                IdentityItem selectitem = (sender as Button)?.DataContext as IdentityItem;
                if (selectitem == null) return;

                //埋点 2009000 切换身份
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.CustomerManage, 2009000, $"切换身份/{selectitem.UserName}");

                //同一时间，不允许切换
                if (AppGlobal.CheckAccountTaskRuning())
                {

                    ShowMessage("当前账户正在执行竞价任务，不能切换角色！");
                    return;
                }

                // Disabled before the task starts so a second switch cannot be launched; the
                // finally block in OnSwitchUserCompleted enables it again.
                toggleButton.IsEnabled = false;

                // SwitchUser runs off the UI thread, and OnSwitchUserCompleted is chained to
                // receive its result, where null means failure.
                Task<Jwsem.MainSDK.V2.MyModels.User.MUserCache> ctask = new Task<Jwsem.MainSDK.V2.MyModels.User.MUserCache>(() => SwitchUser(selectitem));
                ctask.ContinueWith(OnSwitchUserCompleted);
                ctask.Start();
            }
            catch (System.Exception ex)
            {
                BidShenmaClientLog.Controls.Print.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Jwsem.MainSDK.V2.MyModels.User.MUserCache SwitchUser(IdentityItem selectitem)
        {
            Jwsem.MainSDK.V2.MyModels.User.MUserCache cache = null;
            try
            {
                // The switch is requested by group id; any nonzero status counts as failure, shows
                // a message and yields null, and so does an exception.
                Jwsem.MainSDK.V2.Result result = Pro.BidShenma.APIServiceV2.ChangeUserIdentity(selectitem.GetGroupId(), out cache);
                if (result.status != 0)
                {
                    ShowMessage("切换身份失败！");
                    return null;
                }
                return cache;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Controls.Print.Error("SwitchUser", ex);
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowMessage(string strmsg)
        {
            // Routed through InvokeHelper with this control because callers include the background
            // SwitchUser task and its continuation.
            InvokeHelper.Invoke(this, delegate
            {
                MessageDialog.Show(strmsg, "提示");
            });
        }
        #endregion
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSwitchUserCompleted(Task<Jwsem.MainSDK.V2.MyModels.User.MUserCache> task)
        {
            try
            {
                // A null result means the switch failed; returning here still runs the finally
                // block, so the toggle is restored.
                if (task == null || task.Result == null) return;

                // The new user must be stored before the calls below because they read
                // AppGlobal.CurrentUser; the SQLite key index then follows the new uid.
                AppGlobal.CurrentUser = task.Result;
                // 重置DBKey
                Pro.Bidding.SQLite.DBKey.UserNameIndex = AppGlobal.CurrentUser.Uid;

                //根据新的角色信息更新账号的权限.
                AppGlobal.UpdateUserRight();
                //用来刷新账号列表,进行竞价
                AppGlobal.FreshAccountList();

                AppGlobal.UserAccountChanger?.Invoke();

                //防止换了之后下次进来，还是历史账号  此处修正账号身份
                var mobile = AppGlobal.CurrentUser.Mobile.ToLower();
                Jw.Login.V4.MLocalItem localItem = Jw.Login.V4.Config.GetUserLocalItem(mobile);
                if (localItem != null)
                {
                    localItem.OrgId = AppGlobal.CurrentUser.Gid;
                    Jw.Login.V4.Config.SetUserLocalItem(localItem);
                }
                
                SetLoginName?.Invoke();
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Controls.Print.Error("VWhNlbX6d5854UIWc29", ex);
            }
            finally
            {
                // Runs after success, an early return or an error alike, and goes through
                // InvokeHelper because ContinueWith was given no UI scheduler.
                InvokeHelper.Invoke(this, delegate
                {
                    toggleButton.IsChecked = false;
                    toggleButton.IsEnabled = true;
                });
            }
        }
    }
}
