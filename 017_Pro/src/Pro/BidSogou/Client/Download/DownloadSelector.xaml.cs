/*
 * Shows a dialog where the user picks how one account's keywords are downloaded: all plans, chosen
 * plans, or the quality mode. The constructor wires events and queues a pool-thread check that
 * either builds the API header or closes the window. Checking the chosen-plan option queues
 * LoadPlans, which fetches plans through CpcPlanService into treePlanData_Plan_Navigation and then
 * builds a single-root plan tree on the UI thread. The search box filters that tree's children and
 * records the visible plan ids in g_tv_planIdCache, which GetSelectedPlan uses while search text
 * is present. Submit writes the choice into the public properties and sets DialogResult to true
 * for the caller to read.
 */
using Jwsem.sogouapi;
using Jwsem.sogouapi.Api;
using Jwsem.sogouapi.Common;
using Jwsem.sogouapi.Model;
using Pro.BidSogou.AccountManager.AccountToken;
using Pro.BidSogou.Client.BidKeyword;
using Pro.BidSogou.Client.Common;
using Pro.BidSogou.Client.Controls.SearchTextBox;
using Pro.BidSogou.Client.ExControls.Windows;
using Pro.BidSogou.Common;
using Pro.BidSogou.Model.BidData;
using Pro.BidSogou.Model.Config;
using Pro.Bidding.Common;
using Pro.Bidding.Model.Common;
using Pro.Bidding.SQLite;
using Pro.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Pro.BidSogou.Client.Download
{
  /// <summary>
  /// DownloadSelector.xaml 的交互逻辑
  /// </summary>
  public partial class DownloadSelector : PopupWindow
  {
    /// <summary>
    /// Set by the Closed handler; background work checks it so that it stops building the tree
    /// after the window has gone.
    /// </summary>
    private bool isClose = false;

    /// <summary>
    /// 带后台API参数头
    /// </summary>
    private ApiHeader _Header = null;

    /// <summary>
    /// 获取的计划ID集合
    /// </summary>
    public List<long> PlanIds { get; set; } = new List<long>();

    /// <summary>
    /// 是否删除其他计划的关键词
    /// </summary>
    public bool IsDeleteOther { get; set; } = false;

    /// <summary>
    /// Submit sets this true for the all-plans choice and false for the chosen-plan and quality
    /// choices.
    /// </summary>
    public bool IsDownLoadAll { get; set; } = false;

    /// <summary>
    /// Submit sets this true only for the quality mode and clears it for the other two choices.
    /// </summary>
    public bool IsQuality { get; set; } = false;

    /// <summary>
    /// 计划树
    /// </summary>
    private List<MPlan> treePlanData_Plan;

    /// <summary>
    /// Holds the plans from the latest fetch; GetNewPlanOnline replaces the list on each call, and
    /// BuildPlanTree reads from it.
    /// </summary>
    private List<MPlan> treePlanData_Plan_Navigation;

    /// <summary>
    /// Becomes true after the first successful build, and BuildPlanTree then returns early, so
    /// later loads fetch plans again but keep the existing tree.
    /// </summary>
    private bool _Is初始化筛选列表完毕;


    /// <summary>
    /// The account passed to the constructor; its name and id label the tree's root node.
    /// </summary>
    private MBAcountAddOfJeson account;

    /// <summary>
    /// 添加筛选时，筛选菜单列表
    /// </summary>
    private List<long> g_tv_planIdCache = new List<long>();


    /// <summary>
    /// With a null user the constructor stops after InitializeComponent, so no handlers are wired
    /// and no background work is queued.
    /// </summary>
    public DownloadSelector(MBAcountAddOfJeson user)
    {
      InitializeComponent();
      if (user == null)
        return;
      account = user;
      //SQLite初始本地数据库存储
      DBKey accountKey = new DBKey { Key = user.AccountID.ToString(), Type = DBType.Pro };

      treePlanData_Plan = new List<MPlan>();
      treePlanData_Plan_Navigation = new List<MPlan>();
      // This runs before EventBinding, so no Checked handler fires for the initial all-plans
      // state.
      RadioBtn_All.IsChecked = true;

      EventBinding();

      this.Closed += (s, e) => { this.isClose = true; };
      // On load the plan panel is hidden and the search box gets a callback that calls LoadTree
      // and ignores the key passed to it.
      this.Loaded += (s, e) =>
      {
        this.PlanPanel.Visibility = Visibility.Collapsed;
        this.TextBox_TreeView_Search.SetSearchInfo((key) =>
        {
          LoadTree();
        });
      };
      // The account check runs on a pool thread, so the window can appear at once; until it
      // finishes, _Header may still be null.
      System.Threading.ThreadPool.QueueUserWorkItem(d_封装结构树, user);

      this.CheckBox_SelectEnablePlan.Checked += this.CheckBox_SelectEnablePlan_Checked;
      this.CheckBox_SelectEnablePlan.Unchecked += this.CheckBox_SelectEnablePlan_Unchecked;
    }



    /// <summary>
    /// 取消所有推广计划的选择
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void CheckBox_SelectEnablePlan_Unchecked(object sender, RoutedEventArgs e)
    {
      this.SelectEnablePlans(false);
    }

    /// <summary>
    /// 只保留启用计划
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void CheckBox_SelectEnablePlan_Checked(object sender, RoutedEventArgs e)
    {
      this.SelectEnablePlans(true);
    }

    /// <summary>
    /// All three radios share the same Checked and Unchecked handlers, which tell them apart by
    /// their Tag text.
    /// </summary>
    public void EventBinding()
    {
      // 所有
      this.RadioBtn_All.Checked += this.OnRadioButton_Checked;
      this.RadioBtn_All.Unchecked += this.OnRadioButton_Unchecked;
      // 选择计划
      this.RadioBtn_SelectPlan.Unchecked += this.OnRadioButton_Unchecked;
      this.RadioBtn_SelectPlan.Checked += this.OnRadioButton_Checked;
      // 养词模式
      this.RadioBtn_Quality.Unchecked += this.OnRadioButton_Unchecked;
      this.RadioBtn_Quality.Checked += this.OnRadioButton_Checked;

      this.Button_Submit.Click += this.Button_Submit_Click;
      this.Button_Cancel.Click += this.Button_Cancel_Click;
      this.CheckBox_IsDeleteOther.Checked += CheckBox_IsDeleteOther_CheckedChanged;
      this.CheckBox_IsDeleteOther.Unchecked += CheckBox_IsDeleteOther_CheckedChanged;
      this.treePlan.SelectedItemChanged += this.OnAccountTreeSelected;
    }



    /// <summary>
    /// 是否删除设置区间外关键词
    /// </summary>
    private void CheckBox_IsDeleteOther_CheckedChanged(object sender, RoutedEventArgs e)
    {
      // The choice is stored through AppSystemCofig, and LoadPlans reads it back into this
      // checkbox each time plans load.
      AppSystemCofig.SetDownLoadConfig(CheckBox_IsDeleteOther.IsChecked.Value);
    }
    /*计划选中改变的事件*/
    private void OnAccountTreeSelected(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
      // Selecting a row flips that item's IsSelected value, so each click on a plan toggles
      // whether GetSelectedPlan includes it.
      TreeViewItemEx t = treePlan.SelectedItem as TreeViewItemEx;
      if (t == null)
        return;
      if (t.IsSelected == false)
        t.IsSelected = true;
      else
        t.IsSelected = false;
    }

/// <summary>
/// 封装树形结构
/// </summary>
/// <param name="a"></param>
    private void d_封装结构树(object a)
    {
      // Runs on a pool thread; the constructor passes a non-null user, so the cast result is used
      // without a check.
      MBAcountAddOfJeson user = a as MBAcountAddOfJeson;
      _Header = AppGlobal.GetAuthHeader(user.AccountID);
      var account_info = AccountManager.AccountToken.BidGetAccountInf.GetValidAccountInf(user.AccountID, true, false);
      if (!AccountManager.AccountToken.BidGetAccountInf.ValidAccount(user.AccountID))
      {
        // Close is sent through the Dispatcher because WPF windows may only be touched from their
        // UI thread.
        this.Dispatcher.Invoke(() =>
        {
          Close();
        });
      }
      else
      {
        _Header = AppGlobal.GetAuthHeader(user.AccountID);
      }
    }

    /// <summary>
    /// 后台加载计划
    /// </summary>
    /// <param name="state"></param>
    private void LoadPlans(object state)
    {
      List<MPlan> plansOnline = null;
      try
      {
        // LoadPlans runs on a pool thread, so UI changes go through the Dispatcher; the panel
        // shows a busy indicator, and the tree and search stay disabled during the fetch.
        this.Dispatcher.Invoke(() =>
        {
          this.PlanPanel.Visibility = Visibility.Visible;
          this.StackPanel_WaitingEllipse.Visibility = Visibility.Visible;
          this.treePlan.IsEnabled = false;
          this.Grid_Search.IsEnabled = false;
          this.CheckBox_IsDeleteOther.IsChecked = AppSystemCofig.GetDownLoadConfig();
        });
        plansOnline = GetNewPlanOnline();
        // If the window closed during the network call, the tree is not built, though the finally
        // block still runs.
        if (isClose)
          return;
        // BuildPlanTree reads the field that GetNewPlanOnline filled, not plansOnline.
        if (plansOnline != null && plansOnline.Count > 0)
          BuildPlanTree(null);
      }
      catch (Exception ex)
      {
        BidSogouClientLog.Client.Print.Error("加载计划出错", ex);
        this.Dispatcher.Invoke(() =>
        {
          MessageDialog.Show("加载计划失败！", strTip, MessageBoxButton.OK);
        });
      }
      finally
      {
        this.Dispatcher.Invoke(() =>
        {
          // A null result means GetNewPlanOnline caught an exception, so the tree and search stay
          // disabled; an empty list still re-enables them.
          if (plansOnline != null)
          {
            this.treePlan.IsEnabled = true;
            this.Grid_Search.IsEnabled = true;
          }
          this.StackPanel_WaitingEllipse.Visibility = Visibility.Collapsed;
        });
      }
    }

    private void OnRadioButton_Unchecked(object sender, RoutedEventArgs e)
    {
      RadioButton radio = (RadioButton)sender;
      string tag = radio.Tag.ToString();
      // Only the chosen-plan radio needs work on uncheck: its plan panel is hidden.
      if (tag == "选中推广计划")
        this.PlanPanel.Visibility = Visibility.Collapsed;
    }

    private void OnRadioButton_Checked(object sender, RoutedEventArgs e)
    {
      RadioButton radio = (RadioButton)sender;
      SetDownloadType(radio.Tag.ToString());
      // Panel visibility follows the chosen-plan radio's own state, whichever radio raised the
      // event.
      if (this.RadioBtn_SelectPlan.IsChecked.Value)
        this.PlanPanel.Visibility = Visibility.Visible;
      else
        this.PlanPanel.Visibility = Visibility.Collapsed;
      // Hides any error text that GetNewPlanOnline put in Label_Tip during an earlier load.
      this.Label_Tip.Visibility = Visibility.Collapsed;
    }

    /// <summary>
    /// 设置下载类型
    /// </summary>
    /// <param name="downloadType"></param>
    private void SetDownloadType(string downloadType)
    {
      // Before the window has loaded this does nothing, so no plan load is queued during
      // construction.
      if (!this.IsLoaded)
        return;
      // Button_Submit_Click does not read this tag; it works out the type again from the radio
      // states.
      this.Button_Submit.Tag = downloadType;
      switch (downloadType)
      {
        case "全部计划":
          IsDownLoadAll = true;
          break;
        case "选中推广计划":
          // Each check of this radio queues a fresh load on a pool thread.
          System.Threading.ThreadPool.QueueUserWorkItem(LoadPlans);
          break;
        case "养词模式":
          IsQuality = true;
          break;
      }
    }

    /// <summary>
    /// 只保留启用计划或取消全部选择
    /// </summary>
    /// <param name="isOnlyEnable"></param>
    private void SelectEnablePlans(bool isOnlyEnable)
    {
      // The source holds account roots with plan children, and only the children change; before a
      // tree is built the source is null and nothing happens.
      ObservableCollection<TreeViewItemEx> treeSource = treePlan.ItemsSource as ObservableCollection<TreeViewItemEx>;
      if (treeSource == null)
        return;
      foreach (TreeViewItemEx accountItem in treeSource)
      {
        foreach (TreeViewItemEx planItem in accountItem.Items)
        {
          if (isOnlyEnable)
          {
            // IsPause comes from Pause == 1, so a plan with Pause 1 is deselected and a plan with
            // Pause 0 is selected.
            if (planItem.IsPause)
              planItem.IsSelected = false;
            else
              planItem.IsSelected = true;
          }
          else
            planItem.IsSelected = false;
        }
      }
    }

    /// <summary>
    /// 生成计划树
    /// </summary>
    /// <param name="state"></param>
    private void BuildPlanTree(object state)
    {
      try
      {
        if (_Is初始化筛选列表完毕)
          return;
        if (isClose)
          return;
        // An empty plan list clears the tree's source instead of building a root with no children.
        if (treePlanData_Plan_Navigation != null && treePlanData_Plan_Navigation.Count > 0)
        {
          ObservableCollection<TreeViewItemEx> treeSource = new ObservableCollection<TreeViewItemEx>();
          // Nodes are created inside the Dispatcher call because they are UI elements bound to
          // treePlan.
          this.Dispatcher.Invoke(() =>
          {
            TreeViewItemEx accountItem = new TreeViewItemEx { Header = account.AccountName, Id = account.AccountID, ItemType = TreeItemType.Account };
            // Only the root gets this handler, which copies the root's selection state to every
            // plan under it.
            accountItem.OnViewItemChecked += this.OnViewItemChecked;
            foreach (MPlan plan in treePlanData_Plan_Navigation)
            {
              // This return leaves only the Dispatcher lambda, before ItemsSource is assigned.
              if (isClose)
                return;
              TreeViewItemEx planItem = new TreeViewItemEx { Header = plan.PlanName, ItemType = TreeItemType.Plan, Id = plan.PlanId, Pause = plan.Pause, IsPause = plan.Pause == 1 };
              accountItem.Items.Add(planItem);
            }
            treeSource.Add(accountItem);
            this.treePlan.ItemsSource = treeSource;
            accountItem.IsExpanded = true;
          });
          // Invoke is synchronous, so the UI work has finished by the time this flag is set.
          _Is初始化筛选列表完毕 = true;
        }
        else
        {
          this.Dispatcher.Invoke(() =>
          {
            this.treePlan.ItemsSource = null;
          });
        }
      }
      catch (Exception ex)
      {
        BidSogouClientLog.Client.Print.Error("生成计划树出错", ex);
        this.Dispatcher.Invoke(() =>
        {
          MessageDialog.Show("生成计划列表失败！", strTip, MessageBoxButton.OK);
        });
      }
      finally
      {
        this.Dispatcher.Invoke(() =>
        {
          this.treePlan.IsEnabled = true;
          this.StackPanel_WaitingEllipse.Visibility = Visibility.Collapsed;
        });
      }
    }

    /// <summary>
    /// 联网获取计划
    /// </summary>
    /// <returns></returns>
    private List<MPlan> GetNewPlanOnline()
    {
      try
      {
        // The field is replaced before the request, so any failure leaves it empty rather than
        // holding older plans.
        treePlanData_Plan_Navigation = new List<MPlan>();
        CpcPlanService planService = new CpcPlanService(_Header);
        ApiResult<cpcPlanGetAllCpcPlanRsp> resHeader = planService.getAllCpcPlan();
        // A non-zero status is a failure: Label_Tip shows the first failure's content, or a
        // generic message, and an empty list is returned, which LoadPlans treats as having no
        // plans.
        if ((int)resHeader.status != 0)
        {
          this.Dispatcher.Invoke(() =>
          {
            this.Label_Tip.Visibility = Visibility.Visible;
            if (resHeader.failures != null && resHeader.failures.Count > 0)
              this.Label_Tip.Content = resHeader.failures[0].content;
            else
              this.Label_Tip.Content = "获取计划失败，请稍后重试！";
          });
          return new List<MPlan>();
        }
        if (resHeader.body == null)
          return new List<MPlan>();
        foreach (cpcPlanType planType in resHeader.body.cpcPlanTypes)
        {
          MPlan plan = new MPlan();
          // The code reads Value on cpcPlanId and pause; a pause value of true maps to Pause 1 and
          // false maps to 0.
          plan.PlanId = planType.cpcPlanId.Value;
          plan.PlanName = planType.cpcPlanName;
          plan.Pause = planType.pause.Value ? 1 : 0;
          treePlanData_Plan_Navigation.Add(plan);
        }
        // Returns the field itself, so the caller and the field share one list.
        return treePlanData_Plan_Navigation;
      }
      catch (WebException ex)
      {
        BidSogouClientLog.Client.Print.Error("获取计划网络异常", ex);
        this.Dispatcher.Invoke(() =>
        {
          MessageDialog.Show("网络异常，请检查网络后重试！", strTip, MessageBoxButton.OK);
        });
        // Returning null on either exception tells LoadPlans to keep the tree and search disabled.
        return null;
      }
      catch (Exception ex)
      {
        BidSogouClientLog.Client.Print.Error("获取计划出错", ex);
        this.Dispatcher.Invoke(() =>
        {
          MessageDialog.Show("获取计划失败，请稍后重试！", strTip, MessageBoxButton.OK);
        });
        return null;
      }
    }

    /// <summary>
    /// 账户节点勾选后同步子节点
    /// </summary>
    /// <param name="sender"></param>
    /// <returns></returns>
    private int OnViewItemChecked(object sender)
    {
      // Returns 0 on every path.
      TreeViewItemEx treeView = sender as TreeViewItemEx;
      if (treeView == null)
        return 0;
      this.Dispatcher.Invoke(() =>
      {
        if (treeView.Items != null)
        {
          foreach (TreeViewItemEx item in treeView.Items)
          {
            item.IsSelected = treeView.IsSelected;
          }
        }
      });
      return 0;
    }

    private void Button_Cancel_Click(object sender, RoutedEventArgs e)
    {
      this.Close();
    }

    private void Button_Submit_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        // The click is tracked before validation, so a submission that is then rejected is still
        // recorded.
        TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.bidCold, 2000000, "确认", "");
        string downloadType = string.Empty;

        // The type comes from the radio states at click time; if none is checked, the default
        // branch shows a message and the dialog stays open.
        if (this.RadioBtn_All.IsChecked.Value)
          downloadType = "全部计划";
        else if (this.RadioBtn_SelectPlan.IsChecked.Value)
          downloadType = "选中推广计划";
        else if (this.RadioBtn_Quality.IsChecked.Value)
          downloadType = "养词模式";

        switch (downloadType)
        {
          case "全部计划":
            IsDownLoadAll = true;
            IsQuality = false;
            break;
          case "选中推广计划":
            // If no plan is chosen, a message is shown and the method returns without closing.
            PlanIds = GetSelectedPlan();
            if (PlanIds.Count <= 0)
            {
              MessageDialog.Show(str5, strTip, MessageBoxButton.OK);
              return;
            }
            else
            {
              IsDownLoadAll = false;
              IsQuality = false;
              // IsDeleteOther is updated only for this choice; otherwise it keeps its earlier
              // value, which defaults to false.
              IsDeleteOther = this.CheckBox_IsDeleteOther.IsChecked.Value;
            }
            break;
          case "养词模式":
            IsQuality = true;
            IsDownLoadAll = false;
            break;
          default:
            MessageDialog.Show($@"没有选择下载类型，请选择下载类型！", strTip, MessageBoxButton.OK);
            return;
        }
        // The caller should read PlanIds and the flags only after this true result.
        this.DialogResult = true;
        this.Close();
      }
      catch (Exception ex)
      {
        BidSogouClientLog.Client.Print.Error("意外出错" + ex);
      }
    }




    /// <summary>
    /// 获取选中的计划
    /// </summary>
    /// <returns></returns>
    private List<long> GetSelectedPlan()
    {
      List<long> selectedPlanIds = new List<long>();
      // With no tree built, an empty list is returned and Submit shows the no-plan message.
      if (treePlan.Items.Count <= 0)
        return selectedPlanIds;
      // Item 0 is the single account root created by BuildPlanTree.
      TreeViewItemEx planTreeExAccount = (TreeViewItemEx)treePlan.Items[0];
      // With empty search text every selected plan counts; otherwise a plan must also be in the
      // cache the current filter filled. For example, if plans A and B are selected and the search
      // matches only A, the result is [A].
      bool flg = string.IsNullOrEmpty(TextBox_TreeView_Search.Text.Trim());
      foreach (TreeViewItemEx item in planTreeExAccount.Items)
      {
        if (flg)
        { //非搜索关键词
          if (item.IsSelected == true)
          {
            selectedPlanIds.Add(item.Id);
          }
        }
        else
        { //搜索关键词 判断是否存在于缓存中
          if (item.IsSelected == true && g_tv_planIdCache.Contains(item.Id))
          {
            selectedPlanIds.Add(item.Id);
          }
        }
      }
      return selectedPlanIds;
    }


    /// <summary>
    /// 添加筛选菜单
    /// </summary>
    private void LoadTree()
    {
      try
      {
        if (treePlan.Items.Count <= 0)
          return;

        // The cache is cleared here and refilled as the new filter runs over each plan.
        g_tv_planIdCache.Clear();

        TreeViewItemEx rootItem = (TreeViewItemEx)treePlan.Items[0];
        // Filtering the default view of the root's Items hides plans that don't match without
        // removing them from the tree.
        ListCollectionView listView = (ListCollectionView)System.Windows.Data.CollectionViewSource.GetDefaultView(rootItem.Items);
        if (listView == null)
          return;

        var value = TextBox_TreeView_Search.Text.Trim();

        if (string.IsNullOrEmpty(value))
        {
          // With empty search text every plan passes and its id is cached, so the cache ends up
          // holding all plans.
          listView.Filter = (data) =>
          {
            TreeViewItemEx tvitem = data as TreeViewItemEx;
            if (tvitem != null && tvitem.ItemType == TreeItemType.Plan)
              g_tv_planIdCache.Add(tvitem.Id);
            return true;
          };
        }
        else
        {
          listView.Filter = (item) =>
          {
            TreeViewItemEx tvitem = item as TreeViewItemEx;

            bool isMatchPlan = false;

            var headerStr = string.Empty;

            // Headers are matched as lowercase substrings, so matching is case-insensitive.
            if (tvitem != null && !string.IsNullOrEmpty(tvitem.Header))
              headerStr = tvitem.Header.ToLower();

            isMatchPlan = headerStr.Contains(value.ToLower());



            if (!isMatchPlan)
            {
              // As a fallback, text longer than the item's HeaderPinyin is rejected; text with no
              // Chinese is then uppercased and matched as a substring. For example, "ab" against
              // HeaderPinyin "XABC" becomes "AB" and matches.
              if (value.Length > tvitem.HeaderPinyin.Length)
                return false;

              if (!MyTools.IsExistChinese(value))
              {
                value = value.ToUpper();
                isMatchPlan = tvitem.HeaderPinyin.Contains(value);
              }
            }

            // Each matched id is cached so GetSelectedPlan can limit the selection to plans that
            // are currently visible.
            if (isMatchPlan)
              g_tv_planIdCache.Add(tvitem.Id);

            return isMatchPlan;
          };
        }

      }
      catch (Exception ex)
      {
        BidSogouClientLog.Client.Print.Error("意外出错", ex);
      }

    }


  }
}
