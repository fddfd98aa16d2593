using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pro.Bll.Shenma;
using Pro.Common;
using Pro.Model;
using Pro.Model.Common;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using Pro.ProjectInterfaces;
using Pro.ProShenma.CommonClass;

namespace Pro.ProShenma.Selecter.View
{
    /// <summary>
    /// Picks a plan of the account (the target of a paste).
    /// </summary>
    public class PlanSelector : FormWindow
    {
        private readonly ListBox list = new ListBox { Height = 260, DisplayMemberPath = "Text" };

        public PlanSelector(DBKey key) : base("选择推广计划")
        {
            AddField("推广计划：", list);
            list.ItemsSource = BPlan.GetPlanComboBoxSource(key);
        }

        public string Planuuid { get; private set; }
        public long Planid { get; private set; }

        protected override string Accept()
        {
            MyItem item = list.SelectedItem as MyItem;
            if (item == null) return "请选择一个推广计划";
            Planuuid = Convert.ToString(item.Value);
            Planid = item.Id;
            return null;
        }
    }

    /// <summary>
    /// Picks a group of the account (the plan's groups first when a plan is given).
    /// </summary>
    public class GroupSelector : FormWindow
    {
        private readonly ComboBox plans = new ComboBox { DisplayMemberPath = "Text" };
        private readonly ListBox groups = new ListBox { Height = 220, DisplayMemberPath = "Text" };
        private readonly DBKey key;

        public GroupSelector(DBKey key, string planuuid) : base("选择推广单元")
        {
            this.key = key;
            AddField("推广计划：", plans);
            AddField("推广单元：", groups);
            List<MyItem> source = BPlan.GetPlanComboBoxSource(key);
            plans.ItemsSource = source;
            plans.SelectionChanged += (s, e) => Load();
            plans.SelectedItem = source.FirstOrDefault(p => Equals(p.Value, planuuid)) ?? source.FirstOrDefault();
            Load();
        }

        private void Load()
        {
            MyItem plan = plans.SelectedItem as MyItem;
            groups.ItemsSource = plan == null ? new List<MyItem>() : BGroup.GetSubChildAddTreeGroups(key, Convert.ToString(plan.Value))
                .Select(g => new MyItem { Text = g.GroupName, Value = g.Groupuuid, Id = g.GroupID }).ToList();
        }

        public string Planuuid { get; private set; }
        public long Planid { get; private set; }
        public string Groupuuid { get; private set; }
        public long Groupid { get; private set; }

        protected override string Accept()
        {
            MyItem plan = plans.SelectedItem as MyItem;
            MyItem group = groups.SelectedItem as MyItem;
            if (plan == null || group == null) return "请选择一个推广单元";
            Planuuid = Convert.ToString(plan.Value);
            Planid = plan.Id;
            Groupuuid = Convert.ToString(group.Value);
            Groupid = group.Id;
            return null;
        }
    }
}

namespace Pro.ProShenma.Editor.Advanced.View
{
    /// <summary>What the price editor works on (how many rows of which kind).</summary>
    public class PriceEditorData
    {
        public int RecordCount { get; set; }
        public DataType RecordType { get; set; }
    }

    /// <summary>
    /// The price edit of the selected rows: set the price, or raise / lower it by a value or a
    /// percentage, kept within a lowest and a highest price. Tag holds the MyPriceHelper.
    /// </summary>
    public class PriceEditor : FormWindow
    {
        private readonly ComboBox operate = new ComboBox();
        private readonly TextBox value;
        private readonly TextBox min;
        private readonly TextBox max;

        public PriceEditor() : base("修改出价")
        {
            Data = new PriceEditorData();
            operate.ItemsSource = new[] { "设置为(元)", "提高(元)", "降低(元)", "提高(%)", "降低(%)" };
            operate.SelectedIndex = 0;
            AddField("修改方式：", operate);
            value = AddText("数值：", "1.00");
            min = AddText("最低出价(元)：", "0.01");
            max = AddText("最高出价(元)：", "999.99");
            Loaded += (s, e) => Title = string.Format("修改出价（{0}个{1}）", Data.RecordCount, Data.RecordType.GetAttachBinderData());
        }

        public PriceEditorData Data { get; private set; }

        protected override string Accept()
        {
            double v, lo, hi;
            if (!double.TryParse(value.Text, out v) || v < 0) return "请输入正确的数值";
            if (!double.TryParse(min.Text, out lo) || !double.TryParse(max.Text, out hi) || lo <= 0 || hi < lo) return "请输入正确的出价范围";
            Tag = new MyPriceHelper { Operate = (MyPriceHelper.PriceOperate)operate.SelectedIndex, Value = v, Min = lo, Max = hi };
            return null;
        }
    }

    /// <summary>
    /// Edits the negative words of a plan or group: phrase words and exact words, one per line.
    /// </summary>
    public class NegativeKeywordEditor : FormWindow
    {
        private readonly TextBox phrase;
        private readonly TextBox exact;

        public NegativeKeywordEditor(List<string> negativeKeyWord, List<string> exactNegativeKeyWord, bool readOnly) : base("否定关键词")
        {
            phrase = AddField("短语否定：", new TextBox { AcceptsReturn = true, Height = 140, VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Text = string.Join(Environment.NewLine, negativeKeyWord ?? new List<string>()), IsReadOnly = readOnly });
            exact = AddField("精确否定：", new TextBox { AcceptsReturn = true, Height = 140, VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Text = string.Join(Environment.NewLine, exactNegativeKeyWord ?? new List<string>()), IsReadOnly = readOnly });
            AddNote("每行一个，最多200个。");
        }

        public List<string> NegativeKeyWord { get; private set; }
        public List<string> ExactNegativeKeyWord { get; private set; }

        private static List<string> Lines(string text)
        {
            return (text ?? "").Replace("\r", "").Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).Distinct().ToList();
        }

        protected override string Accept()
        {
            NegativeKeyWord = Lines(phrase.Text);
            ExactNegativeKeyWord = Lines(exact.Text);
            if (NegativeKeyWord.Count + ExactNegativeKeyWord.Count > 200) return "否定关键词最多200个";
            return null;
        }
    }
}

namespace Pro.ProShenma.Search
{
    /// <summary>
    /// Makes or edits a saved advanced search (its name and conditions); Tag holds the saved
    /// MAdSearch.
    /// </summary>
    public class SearchConditionWindow : FormWindow
    {
        private readonly MySearchTemplate template = new MySearchTemplate();
        private readonly string uuid;

        public SearchConditionWindow(string uuid) : base("高级搜索")
        {
            this.uuid = uuid;
            AddField("", template);
            MAdSearch held = string.IsNullOrEmpty(uuid) ? null : BShenmaSearch.ReadSearchTemplate(DBType.Shenma).FirstOrDefault(t => t.Uuid == uuid);
            if (held != null)
            {
                template.SetSearchTemplateName(held.Name);
                template.SetSearchTemplateItems(held.SearchsItems);
            }
        }

        /// <summary>Whether the search was saved.</summary>
        public bool ReturnResu
        {
            get { return ReturnResult; }
        }

        protected override string Accept()
        {
            string name = template.GetSearchTemplateName();
            if (string.IsNullOrWhiteSpace(name)) return "请输入模板名称";
            List<MSearchItem> items = template.GetSearchTemplateItems();
            if (items == null || items.Count == 0) return "请至少设置一个条件";
            List<MAdSearch> all = BShenmaSearch.ReadSearchTemplate(DBType.Shenma);
            MAdSearch search = all.FirstOrDefault(t => t.Uuid == uuid);
            if (search == null)
            {
                search = new MAdSearch { Uuid = MyTools.NewGuid() };
                all.Add(search);
            }
            search.Name = name.Trim();
            search.SearchsItems = items;
            BShenmaSearch.WriteSearchTemplate(DBType.Shenma, all);
            Tag = search;
            return null;
        }
    }
}

namespace Pro.ProShenma.SynOnline.Download
{
    /// <summary>
    /// Chooses what to download: the whole account or some plans, whether local rows the
    /// platform no longer has are removed, and whether qualities and states are refreshed.
    /// </summary>
    public class DownloadSelector : FormWindow
    {
        private readonly RadioButton all = new RadioButton { Content = "下载整个账户", IsChecked = true, Margin = new Thickness(110, 3, 0, 3) };
        private readonly RadioButton some = new RadioButton { Content = "下载勾选的推广计划", Margin = new Thickness(110, 3, 0, 3) };
        private readonly ListBox plans = new ListBox { Height = 180 };
        private readonly CheckBox deleteOther;
        private readonly CheckBox quality;

        public DownloadSelector(ISettingItem user) : base("下载账户")
        {
            AddField("", new StackPanel { Children = { all, some } });
            DBKey key = new DBKey { Type = DBType.Shenma, Key = user == null ? "" : user.AccountID };
            foreach (MPlan p in BPlan.GetTreePlans(key).Where(p => p.PlanId > 0))
                plans.Items.Add(new CheckBox { Content = p.PlanName, Tag = p.PlanId });
            AddField("推广计划：", plans);
            deleteOther = AddCheck("删除本地有而线上没有的数据", true);
            quality = AddCheck("同时更新质量度和状态", false);
            PlanIds = new List<long>();
        }

        public List<long> PlanIds { get; private set; }
        public bool IsDownLoadAll { get; private set; }
        public bool IsDeleteOther { get; private set; }
        public bool IsQuality { get; private set; }

        protected override string Accept()
        {
            IsDownLoadAll = all.IsChecked == true;
            PlanIds = plans.Items.OfType<CheckBox>().Where(c => c.IsChecked == true).Select(c => (long)c.Tag).ToList();
            if (!IsDownLoadAll && PlanIds.Count == 0) return "请勾选要下载的推广计划";
            IsDeleteOther = deleteOther.IsChecked == true;
            IsQuality = quality.IsChecked == true;
            return null;
        }
    }

    /// <summary>Tells that the download finished and the data is being loaded.</summary>
    public class DownloadComplete : FormWindow
    {
        public DownloadComplete() : base("下载完成")
        {
            AddNote("账户数据已下载完成，正在加载数据，请稍候。");
        }
    }
}

namespace Pro.ProShenma.Manager
{
    /// <summary>
    /// Signs an account in to the Shenma platform (user name and password); on success the
    /// account's token is kept and the account is in ReturnItems.
    /// </summary>
    public class WindowLogonOAuthPro : FormWindow
    {
        private readonly TextBox userName;
        private readonly PasswordBox password = new PasswordBox();
        private readonly ISettingItem user;

        public WindowLogonOAuthPro(Pro.PromotePlatformShenma.AccountLogonType logonType, ISettingItem user) : base("登录神马账户")
        {
            this.user = user;
            userName = AddText("用户名：", user == null ? "" : (string.IsNullOrEmpty(user.LoginName) ? user.AccountName : user.LoginName));
            AddField("密码：", password);
            password.Password = user == null ? "" : user.AccountPassword ?? "";
            ReturnItems = new List<ISettingItem>();
        }

        public List<ISettingItem> ReturnItems { get; private set; }

        protected override string Accept()
        {
            string name = (userName.Text ?? "").Trim();
            if (name.Length == 0) return "请输入用户名";
            long accountId = Jwsem.shenmaapi.ShenmaWeb.Login(name, password.Password);
            if (accountId <= 0) return "用户名或密码错误";
            ISettingItem item = user ?? new ISettingItem();
            item.AccountID = accountId.ToString();
            item.LoginName = name;
            if (string.IsNullOrEmpty(item.AccountName)) item.AccountName = name;
            item.AccountPassword = password.Password;
            item.AccessToken = MyTools.NewGuid();
            Pro.PromotePlatformShenma.ShenmaLogon.SetSetting(item);
            ReturnItems.Add(item);
            return null;
        }
    }
}
