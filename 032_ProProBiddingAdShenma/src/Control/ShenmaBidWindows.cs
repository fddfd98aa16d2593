using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MelriRio.Component;
using Pro.Bll.Bidding;
using Pro.Common;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.Model.Bidding.Enum;
using Pro.Model.ProConfig;
using Pro.ProBiddingAd.Shenma.Common;
using Pro.ProjectInterfaces;

namespace Pro.ProBiddingAd.Shenma.Control
{
    /// <summary>
    /// The plain dialog of the bidder's small windows: fields over OK and cancel; OK runs
    /// Accept (which may refuse with a message) and sets DialogResult.
    /// </summary>
    public class BidFormWindow : FixedWindow
    {
        private readonly StackPanel fields = new StackPanel { Margin = new Thickness(12, 12, 12, 0) };
        private readonly TextBlock error = new TextBlock { Foreground = System.Windows.Media.Brushes.Red, Margin = new Thickness(12, 4, 12, 0), TextWrapping = TextWrapping.Wrap };

        public BidFormWindow(string title)
        {
            Title = title;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            MinWidth = 380;
            Button ok = new Button { Content = "确定", Width = 75, Margin = new Thickness(0, 0, 8, 0), IsDefault = true };
            Button cancel = new Button { Content = "取消", Width = 75, IsCancel = true };
            ok.Click += (s, e) =>
            {
                string message = Accept();
                if (!string.IsNullOrEmpty(message))
                {
                    error.Text = message;
                    return;
                }
                try { DialogResult = true; } catch (InvalidOperationException) { Close(); }
            };
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(12) };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            StackPanel root = new StackPanel();
            root.Children.Add(fields);
            root.Children.Add(error);
            root.Children.Add(buttons);
            Content = root;
        }

        protected virtual string Accept()
        {
            return null;
        }

        protected T AddField<T>(string label, T control) where T : FrameworkElement
        {
            DockPanel row = new DockPanel { Margin = new Thickness(0, 3, 0, 3) };
            TextBlock caption = new TextBlock { Text = label, Width = 120, VerticalAlignment = VerticalAlignment.Center };
            DockPanel.SetDock(caption, Dock.Left);
            row.Children.Add(caption);
            if (double.IsNaN(control.Width)) control.MinWidth = 240;
            row.Children.Add(control);
            fields.Children.Add(row);
            return control;
        }

        protected TextBox AddText(string label, string value = "")
        {
            return AddField(label, new TextBox { Text = value ?? "" });
        }

        protected void AddNote(string text)
        {
            fields.Children.Add(new TextBlock { Text = text, TextWrapping = TextWrapping.Wrap, MaxWidth = 440, Margin = new Thickness(0, 3, 0, 3) });
        }

        protected static List<string> Lines(string text)
        {
            return (text ?? "").Replace("\r", "").Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).Distinct().ToList();
        }
    }

    /// <summary>
    /// A per-account setting window: the account chosen from the bidder's accounts, then the
    /// setting of that account. Tag becomes "update" when a setting was saved.
    /// </summary>
    public abstract class AccountSettingWindow : BidFormWindow
    {
        protected readonly ComboBox Accounts = new ComboBox { DisplayMemberPath = "Value.AccountName" };

        protected AccountSettingWindow(string title, Dictionary<long, ISettingItem> accounts) : base(title)
        {
            AddField("账户：", Accounts);
            Accounts.ItemsSource = (accounts ?? new Dictionary<long, ISettingItem>()).ToList();
            Accounts.SelectionChanged += (s, e) => Show(AccountId);
        }

        protected long AccountId
        {
            get { return Accounts.SelectedItem is KeyValuePair<long, ISettingItem> ? ((KeyValuePair<long, ISettingItem>)Accounts.SelectedItem).Key : 0; }
        }

        protected abstract void Show(long accountId);
        protected abstract string Save(long accountId);

        protected override string Accept()
        {
            if (AccountId <= 0) return "请选择账户";
            string message = Save(AccountId);
            if (message == null) Tag = "update";
            return message;
        }

        protected void SelectFirst()
        {
            if (Accounts.Items.Count > 0) Accounts.SelectedIndex = 0;
        }
    }

    /// <summary>The companies' sites an account bids against (or avoids).</summary>
    public class CompanyUrl : AccountSettingWindow
    {
        private readonly TextBox urls;
        private readonly ComboBox way = new ComboBox();

        public CompanyUrl(Dictionary<long, ISettingItem> accounts) : base("竞争对手网址", accounts)
        {
            urls = AddField("网址(每行一个)：", new TextBox { AcceptsReturn = true, Height = 140, VerticalScrollBarVisibility = ScrollBarVisibility.Auto });
            way.ItemsSource = Enum.GetValues(typeof(ECmpGroupBidType));
            AddField("竞价方式：", way);
            SelectFirst();
        }

        protected override void Show(long accountId)
        {
            MCompanyUrl held = BidCompanyUrlConfig.GetCompanyUrl(accountId);
            urls.Text = held == null || held.CompanyUrls == null ? "" : string.Join(Environment.NewLine, held.CompanyUrls);
            way.SelectedItem = held == null ? (object)null : held.BidType;
        }

        protected override string Save(long accountId)
        {
            MCompanyUrl url = new MCompanyUrl(accountId) { CompanyUrls = Lines(urls.Text) };
            if (way.SelectedItem != null) url.BidType = (ECmpGroupBidType)way.SelectedItem;
            if (url.CompanyUrls.Count == 0) { BidCompanyUrlConfig.DeleteSecondUrl(accountId); return null; }
            return BidCompanyUrlConfig.InsertOrUpdateUrl(url) ? null : "保存失败";
        }
    }

    /// <summary>The sites an account's bidding leaves out when it reads its rank; their IPs are excluded on the platform account.</summary>
    public class UrlExclude : AccountSettingWindow
    {
        private readonly TextBox urls;

        public UrlExclude(Dictionary<long, ISettingItem> accounts) : base("排除网址", accounts)
        {
            urls = AddField("网址(每行一个)：", new TextBox { AcceptsReturn = true, Height = 140, VerticalScrollBarVisibility = ScrollBarVisibility.Auto });
            SelectFirst();
        }

        protected override void Show(long accountId)
        {
            MExcludeUrl held = BidExcludeUrlConfig.GetExcludeUrl(accountId);
            urls.Text = held == null || held.ExcludeUrls == null ? "" : string.Join(Environment.NewLine, held.ExcludeUrls);
        }

        protected override string Save(long accountId)
        {
            return BidExcludeUrlConfig.SaveExcludeUrl(new MExcludeUrl(accountId) { ExcludeUrls = Lines(urls.Text) });
        }
    }

    /// <summary>How far a bid price may move in one round before the keyword counts as abnormal.</summary>
    public class AbnormalKeywordSetting : AccountSettingWindow
    {
        private readonly TextBox high;
        private readonly TextBox low;

        public AbnormalKeywordSetting(Dictionary<long, ISettingItem> accounts) : base("异常关键词设置", accounts)
        {
            high = AddText("出价高于(%)：");
            low = AddText("出价低于(%)：");
            SelectFirst();
        }

        protected override void Show(long accountId)
        {
            MExceptionKeyword held = BidExceptKeywordConfig.GetExceptionKeyword(accountId);
            high.Text = held == null ? "" : held.HighPercent.ToString();
            low.Text = held == null ? "" : held.LowPercent.ToString();
        }

        protected override string Save(long accountId)
        {
            int h, l;
            if (!int.TryParse(high.Text, out h) || !int.TryParse(low.Text, out l) || h < 0 || l < 0) return "请输入正确的百分比";
            return BidExceptKeywordConfig.InsertOrUpdateItem(new MExceptionKeyword(accountId) { HighPercent = h, LowPercent = l }) ? null : "保存失败";
        }
    }

    /// <summary>
    /// Adds an account to the speeded-up bidding: its sign-in is checked on the platform;
    /// isLoginSucess and AcountJeson tell the caller the result.
    /// </summary>
    public class AddSpeedAccount : BidFormWindow
    {
        private readonly TextBox userName;
        private readonly PasswordBox password = new PasswordBox();
        private readonly Dictionary<long, string> existing;

        public AddSpeedAccount(Dictionary<long, string> existAccounts) : base("添加加速账户")
        {
            existing = existAccounts ?? new Dictionary<long, string>();
            userName = AddText("账户名：");
            AddField("密码：", password);
        }

        public bool isLoginSucess { get; private set; }
        public MBAcountAddOfJeson AcountJeson { get; private set; }

        protected override string Accept()
        {
            string name = (userName.Text ?? "").Trim();
            if (name.Length == 0) return "请输入账户名";
            long accountId = Jwsem.shenmaapi.ShenmaWeb.Login(name, password.Password);
            if (accountId <= 0) return "账户名或密码错误";
            if (existing.ContainsKey(accountId)) return "该账户已添加";
            isLoginSucess = true;
            AcountJeson = new MBAcountAddOfJeson { AccountID = accountId, AccountName = name, Password = password.Password, Token = MyTools.NewGuid() };
            return null;
        }
    }

    /// <summary>
    /// Shown when more keywords are set to bid than the account may: how many and for what.
    /// </summary>
    public class BiddingOverflow : BidFormWindow
    {
        public BiddingOverflow(int count, string what) : base("超出上限")
        {
            AddNote(string.Format("本次{0}的关键词共{1}个，超过了可同时{0}的数量，超出部分未能设置。", what, count));
        }
    }

    /// <summary>Shows a saved search-result page (the snapshot of a rank look-up).</summary>
    public class BiddingSnapShot : Window
    {
        private readonly WebBrowser browser = new WebBrowser();

        public BiddingSnapShot()
        {
            Width = 590;
            Height = 623;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Content = browser;
            Loaded += (s, e) =>
            {
                if (!string.IsNullOrEmpty(Htmlpath) && System.IO.File.Exists(Htmlpath)) browser.Navigate(new Uri(System.IO.Path.GetFullPath(Htmlpath)));
            };
        }

        /// <summary>The file of the page.</summary>
        public string Htmlpath { get; set; }
    }
}

namespace Pro.ProBiddingAd.Shenma.Editor
{
    /// <summary>The group and plan of the keywords whose mobile price ratio is edited.</summary>
    public class InitialInfo
    {
        public long AccoutID { get; set; }
        public long PlanID { get; set; }
        public long GroupID { get; set; }
        public double PlanRatio { get; set; }
        public double GroupRatio { get; set; }
    }

    /// <summary>
    /// Edits the mobile price ratio of keywords (their mobile price is the price times it).
    /// </summary>
    public class MobilePricePercent : Pro.ProBiddingAd.Shenma.Control.BidFormWindow
    {
        private readonly TextBox ratio;
        private readonly DBKey key;
        private readonly List<string> keywordIds;

        public MobilePricePercent(DBKey key, List<string> keywordIds, InitialInfo info) : base("移动出价比例")
        {
            this.key = key;
            this.keywordIds = keywordIds ?? new List<string>();
            AddNote(string.Format("计划比例：{0}，单元比例：{1}；共{2}个关键词。", info == null ? 0 : info.PlanRatio, info == null ? 0 : info.GroupRatio, this.keywordIds.Count));
            // The group's rate, else its plan's (the keywords' rate), else 1.0.
            ratio = AddText("移动出价比例：", info == null || (info.GroupRatio <= 0 && info.PlanRatio <= 0) ? "1.0" : (info.GroupRatio > 0 ? info.GroupRatio : info.PlanRatio).ToString());
        }

        /// <summary>The ratio chosen.</summary>
        public double Ratio { get; private set; }

        protected override string Accept()
        {
            double r;
            if (!double.TryParse(ratio.Text, out r) || r < 0.1 || r > 10) return "比例必须在0.1到10之间";
            Ratio = r;
            DBKey bidKey = new DBKey { Type = DBType.Shenma_Bidding };
            List<MBidding> list = BBidding.GetList(bidKey, keywordIds);
            foreach (MBidding b in list)
            {
                b.PriceRatio = r;
                b.MobilePrice = Math.Round(b.CurrentPrice * r, 2, MidpointRounding.AwayFromZero);
            }
            if (list.Count > 0) BBidding.Update(bidKey, list);
            return null;
        }
    }

    /// <summary>The bid rounds of an account, newest first.</summary>
    public class BiddingDetails : Window
    {
        public BiddingDetails(DBKey key, string accountName)
        {
            Title = "调价明细 - " + accountName;
            Width = 720;
            Height = 480;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            DataGrid grid = new DataGrid { IsReadOnly = true, AutoGenerateColumns = false };
            grid.Columns.Add(new DataGridTextColumn { Header = "时间", Binding = new System.Windows.Data.Binding("CreateTime") { StringFormat = "yyyy-MM-dd HH:mm:ss" } });
            grid.Columns.Add(new DataGridTextColumn { Header = "关键词", Binding = new System.Windows.Data.Binding("Keyword") });
            grid.Columns.Add(new DataGridTextColumn { Header = "出价", Binding = new System.Windows.Data.Binding("CurrentPrice") { StringFormat = "0.00" } });
            grid.Columns.Add(new DataGridTextColumn { Header = "排名", Binding = new System.Windows.Data.Binding("CurrentRank") });
            grid.Columns.Add(new DataGridTextColumn { Header = "推广计划", Binding = new System.Windows.Data.Binding("Campaign") });
            grid.Columns.Add(new DataGridTextColumn { Header = "推广单元", Binding = new System.Windows.Data.Binding("AdGroupName") });
            grid.ItemsSource = BTaskLog.GetList(key).OrderByDescending(l => l.CreateTime).ToList();
            Content = grid;
        }
    }
}

namespace Pro.ProBiddingAd.Shenma.Editor.View
{
    /// <summary>The bid rounds of one keyword (the analysis grid's 日志 column hands in its keyword id), newest first.</summary>
    public class OptimizationTaskInfo : Window
    {
        public OptimizationTaskInfo(string keywordId)
        {
            Title = "调价任务详情";
            Width = 600;
            Height = 400;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ListBox list = new ListBox();
            foreach (MTaskLogALL log in BTaskLog.GetExportData(new DBKey { Type = DBType.Shenma_Bidding }, new[] { keywordId }).OrderByDescending(l => l.CreateTime))
                list.Items.Add(string.Format("{0:yyyy-MM-dd HH:mm:ss}  {1}  出价{2:0.00}  排名{3}", log.CreateTime, log.Keyword, log.CurrentPrice, log.CurrentRank));
            Content = list;
        }
    }

    /// <summary>
    /// Puts keywords in a bidding folder: the folder's name (AdvancedPanel_Header shows how
    /// many keywords).
    /// </summary>
    public class AddBiddingFolder : Pro.ProBiddingAd.Shenma.Control.BidFormWindow
    {
        private readonly MFolder folder;
        private readonly TextBox name;

        public AddBiddingFolder(MFolder folder) : base("添加到调价文件夹")
        {
            this.folder = folder ?? new MFolder();
            AdvancedPanel_Header = AddField("", new ProAdvancedPanel { NextText = "关键词" });
            name = AddText("文件夹名称：", this.folder.Name);
        }

        public ProAdvancedPanel AdvancedPanel_Header { get; private set; }

        protected override string Accept()
        {
            string text = (name.Text ?? "").Trim();
            if (text.Length == 0) return "请输入文件夹名称";
            folder.Name = text;
            if (string.IsNullOrEmpty(folder.Folderuuid)) folder.Folderuuid = MyTools.NewGuid();
            folder.UpdateTime = DateTime.Now;
            return null;
        }
    }
}

namespace Pro.ProBiddingAd.Shenma.Model
{
    /// <summary>
    /// A keyword's bid outcome row of the analysis grid: the last round's rank and prices and
    /// the texts the grid shows.
    /// </summary>
    public class BidShenmaAnalyticView : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private int currentPostion, currentRank, taskStatus, postionChange, orgRank, orgPostion, device;
        private double currentPrice, initPrice, mobilePrice, initMobilePrice, priceRatio;
        private bool proSelected;
        private DateTime? endTime;

        public string Uuid { get { return KeywordId.ToString(); } }
        public long KeywordId { get; set; }
        public string Keyword { get; set; }
        public string AdGroupName { get; set; }
        public string CampaignName { get; set; }
        public string Region { get; set; }
        // The end of the rule's last round; none (a blank cell) until a round has ended.
        public DateTime? EndTime { get { return endTime; } set { endTime = value; Notify("EndTime"); } }

        public int CurrentPostion { get { return currentPostion; } set { currentPostion = value; Notify("CurrentPostion"); Notify("ShowCurrentRank"); } }
        public int CurrentRank { get { return currentRank; } set { currentRank = value; Notify("CurrentRank"); Notify("ShowCurrentRank"); } }
        public int OrgPostion { get { return orgPostion; } set { orgPostion = value; Notify("ShowOrgRank"); } }
        public int OrgRank { get { return orgRank; } set { orgRank = value; Notify("ShowOrgRank"); } }
        public int TaskStatus { get { return taskStatus; } set { taskStatus = value; Notify("TaskStatus"); Notify("ShowStatus"); } }
        public int PostionChange { get { return postionChange; } set { postionChange = value; Notify("PostionChange"); } }
        public int Device { get { return device; } set { device = value; Notify("ShowDevice"); } }
        public double CurrentPrice { get { return currentPrice; } set { currentPrice = value; Notify("CurrentPrice"); } }
        public double InitPrice { get { return initPrice; } set { initPrice = value; Notify("InitPrice"); } }
        public double MobilePrice { get { return mobilePrice; } set { mobilePrice = value; Notify("MobilePrice"); } }
        public double InitMobilePrice { get { return initMobilePrice; } set { initMobilePrice = value; Notify("InitMobilePrice"); } }
        public double PriceRatio { get { return priceRatio; } set { priceRatio = value; Notify("PriceRatio"); } }
        public bool ProSelected { get { return proSelected; } set { proSelected = value; Notify("ProSelected"); } }

        public string ShowStatus { get { return ((ECompleteStatus)taskStatus).GetAttachBinderData(); } }
        public string ShowDevice { get { return device == 1 ? "移动设备" : "计算机"; } }
        public string ShowRegion { get { return string.IsNullOrEmpty(Region) ? "全部地域" : Pro.API.Shenma.RegionManagerV3.GetRegionText(Region); } }
        public string ShowOrgRank { get { return RankText(orgPostion, orgRank); } }
        public string ShowCurrentRank { get { return RankText(currentPostion, currentRank); } }

        private static string RankText(int postion, int rank)
        {
            if (rank <= 0 || rank == 999) return "无";
            EPostionType type = (EPostionType)postion;
            return (type == EPostionType.尾部 ? "底:" : "头:") + rank;
        }

        /// <summary>Takes the keyword, its rule and last round of a history row; a mobile way's device is 1.</summary>
        public void Copy(BidAnalyticView view)
        {
            if (view == null) return;
            KeywordId = view.KeywordId;
            Keyword = view.Keyword;
            CurrentPostion = (int)view.CurrentPostion;
            CurrentRank = view.CurrentRank;
            CurrentPrice = view.CurrentPrice;
            EndTime = view.CreateTime == default(DateTime) ? (DateTime?)null : view.CreateTime;
            AdGroupName = view.AdGroupName; CampaignName = view.CampaignName; Region = view.Region; TaskStatus = (int)view.CompleteStatus;
            Device = view.Ways.GetAttachBinderData().Contains("移动") ? 1 : 0; OrgPostion = view.OrgPostion; OrgRank = view.OrgRank;
            InitPrice = view.InitPrice; MobilePrice = view.MobilePrice; InitMobilePrice = view.InitMobilePrice; PostionChange = view.PostionChange;
        }

        /// <summary>Fills this row from another, as the grid puts a loaded row into a shown one (ProCopyItem).</summary>
        public void Copy(BidShenmaAnalyticView source)
        {
            if (source == null) return;
            KeywordId = source.KeywordId; Keyword = source.Keyword; AdGroupName = source.AdGroupName; CampaignName = source.CampaignName;
            Region = source.Region; EndTime = source.EndTime; CurrentPostion = source.currentPostion; CurrentRank = source.currentRank;
            OrgPostion = source.orgPostion; OrgRank = source.orgRank; TaskStatus = source.taskStatus; PostionChange = source.postionChange;
            Device = source.device; CurrentPrice = source.currentPrice; InitPrice = source.initPrice; MobilePrice = source.mobilePrice;
            InitMobilePrice = source.initMobilePrice; PriceRatio = source.priceRatio;
            // The keyword, its names and region have no notice of their own: the grid rereads the whole row.
            Notify(string.Empty);
        }

        private void Notify(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }
    }
}
