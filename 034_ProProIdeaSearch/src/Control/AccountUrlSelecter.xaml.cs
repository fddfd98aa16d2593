/*
 * Shows a dialog that lists the site domains stored for the account a DBKey points to as radio
 * buttons, and reports which one the user picks. The constructor keeps the key and wires the
 * buttons. When the window loads, the key's type chooses the Baidu, 360 or Shenma loader. Each
 * loader queries its account table by the key value, turns the first row's JSON domain array into
 * one button per unique domain, and makes the window taller. Sure stores the checked button's text
 * in Tag and sets ReturnResult true before closing; Cancel sets it false and closes.
 */
using Pro.Bll.Baidu;
using Pro.Bll.QH360;
using Pro.Bll.Shenma;
using Pro.Common;
using Pro.Model;
using Pro.ProjectInterfaces;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Pro.ProIdeaSearch.Control
{
    public partial class AccountUrlSelecter : FixedWindow
    {
        /// <summary>
        /// False until Sure is clicked, so closing through Cancel or the window frame leaves it
        /// false.
        /// </summary>
        public bool ReturnResult = false;
        //将要获取的关联账户信息，百度平台的教是账户密码，360是登陆成功返回的账户信息
        private DBKey mKey;
        /// <summary>
        /// Only stores the key and hooks events here; buttons are built in the Loaded handler, once
        /// InitializeComponent has created PanelSingle.
        /// </summary>
        public AccountUrlSelecter(DBKey aKey)
        {
            InitializeComponent();
            BtnCancle.Click += new RoutedEventHandler(BtnCancle_Click);
            BtnSure.Click += new RoutedEventHandler(BtnSure_Click);
            this.mKey = aKey;

            this.Loaded += AccountUrlSelecter_Loaded;
        }

        /// <summary>
        /// Dispatches on the stored mKey's type in the same way as the Loaded handler, adding
        /// buttons to PanelSingle each time it runs.
        /// </summary>
        public void UrlSelecter(DBKey key)
        {
            switch (mKey.Type)
            {
                case DBType.Baidu:
                    this.LoadBaiduRedioButton();
                    break;
                case DBType.QH360:
                    this.LoadQH360RedioButton();
                    break;
                case DBType.Shenma:
                    this.LoadShenmaRedioButton();
                    break;
            }
        }

        /// <summary>
        /// Types other than Baidu, QH360 and Shenma match no case, leaving the panel without
        /// buttons.
        /// </summary>
        void AccountUrlSelecter_Loaded(object sender, RoutedEventArgs e)
        {
            switch (mKey.Type)
            {
                case DBType.Baidu:
                    this.LoadBaiduRedioButton();
                    break;
                case DBType.QH360:
                    this.LoadQH360RedioButton();
                    break;
                case DBType.Shenma:
                    this.LoadShenmaRedioButton();
                    break;
            }
        }

        /// <summary>
        /// Scans every child of PanelSingle and skips children that are not radio buttons; if none
        /// is checked, Tag keeps its previous value.
        /// </summary>
        void BtnSure_Click(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < this.PanelSingle.Children.Count; i++)
            {
                var rb = this.PanelSingle.Children[i] as System.Windows.Controls.RadioButton;
                if (rb != null)
                {
                    if (rb.IsChecked == true)
                    {
                        // Tag carries the chosen domain string out of the dialog.
                        this.Tag = rb.Content;
                    }
                }
            }
            ReturnResult = true;
            this.Close();
        }

        private void BtnCancle_Click(object sender, RoutedEventArgs e)
        {
            ReturnResult = false;
            this.Close();
        }

        /// <summary>
        /// 加载神马渠道的关联站点
        /// </summary>
        private void LoadShenmaRedioButton()
        {
            //获取此key所关联的不同站点下的账户信息
            Pro.Model.SqlWhere where = new SqlWhere();
            where.ColumnName = Pro.Model.Shenma.EAccount.AccountID.ToString();
            where.Connection = ConnectionSign.And;
            where.Search = SearchSign.Equal;
            where.Value = mKey.Key;
            // Filters the Shenma account table on AccountID equal to the key's Key value; only the
            // first returned row is used.
            var vaccList = Pro.Bll.Shenma.BAccount.GetList(mKey, new List<SqlWhere>() { where });
            Pro.Model.Shenma.VAccount vAccount;
            if (vaccList != null && vaccList.Count > 0)
            {
                vAccount = vaccList[0];
                //当数据库没有或者为空时不创建按钮
                if (string.IsNullOrEmpty(vAccount.domains) || vAccount.domains == "[]") return;
                //将json反序列化成list并去除了重复的地址
                string[] regDomain = MyJson.Deserialize<string[]>(vAccount.domains);
                List<string> urlList = new List<string>();
                if (regDomain != null)
                {
                    // Distinct drops repeats, so ["a.com","a.com","b.com"] gives two entries; if
                    // deserializing yields null, the list stays empty and no buttons are made.
                    urlList.AddRange(regDomain.Distinct());
                }
                //不同的按钮排列按照一定的距离进行，所以需要记录下来
                double height = 0;
                for (int i = 0; i < urlList.Count; i++)
                {
                    // Empty entries are skipped but keep their index, so button names and the
                    // first-checked rule follow list positions.
                    if (!string.IsNullOrEmpty(urlList[i]))
                    {
                        System.Windows.Controls.RadioButton radio = new System.Windows.Controls.RadioButton();
                        radio.Content = urlList[i];
                        radio.Name = "myRadio" + i;
                        radio.Content = urlList[i];
                        // Only index 0 starts checked; each later button adds 10 to the growth, so
                        // three domains make the window 20 taller.
                        if (i == 0)
                        {
                            radio.IsChecked = true;
                        }
                        else
                        {
                            height += 10;
                        }
                        PanelSingle.Children.Add(radio);
                    }
                }
                //每一个按钮高度要增加10，因为配置文件中固定长度，动态不能将布局撑开位置不够
                this.Height += height;
            }
        }

        /// <summary>
        /// 加载360渠道的关联站点
        /// </summary>
        private void LoadQH360RedioButton()
        {
            //获取此key所关联的不同站点下的账户信息
            Pro.Model.SqlWhere where = new SqlWhere();
            where.ColumnName = Pro.Model.QH360.EAccount.CAPTION_QH360_ACCOUNT.ToString();
            where.Connection = ConnectionSign.And;
            where.Search = SearchSign.Equal;
            where.Value = mKey.Key;
            // Follows the same flow as the Shenma loader, but filters on the 360 account caption
            // column.
            var vaccList = Pro.Bll.QH360.BAccount.GetList(mKey, new List<Pro.Model.SqlWhere>() { where });
            Pro.Model.QH360.VAccount vAccount;
            if (vaccList != null && vaccList.Count > 0)
            {
                vAccount = vaccList[0];
                //当数据库没有或者为空时不创建按钮
                if (string.IsNullOrEmpty(vAccount.domains) || vAccount.domains == "[]") return;
                //将json反序列化成list并去除了重复的地址
                string[] regDomain = MyJson.Deserialize<string[]>(vAccount.domains);
                List<string> urlList = new List<string>();
                if (regDomain != null)
                {
                    // Repeated domains collapse to one button here, just as in the Shenma loader.
                    urlList.AddRange(regDomain.Distinct());
                }
                //不同的按钮排列按照一定的距离进行，所以需要记录下来
                double height = 0;
                for (int i = 0; i < urlList.Count; i++)
                {
                    if (!string.IsNullOrEmpty(urlList[i]))
                    {
                        System.Windows.Controls.RadioButton radio = new System.Windows.Controls.RadioButton();
                        radio.Content = urlList[i];
                        radio.Name = "myRadio" + i;
                        radio.Content = urlList[i];
                        if (i == 0)
                        {
                            radio.IsChecked = true;
                        }
                        else
                        {
                            // Ten units per extra button, because the window's fixed height in the
                            // layout does not stretch on its own.
                            height += 10;
                        }
                        PanelSingle.Children.Add(radio);
                    }
                }
                //每一个按钮高度要增加10，因为配置文件中固定长度，动态不能将布局撑开位置不够
                this.Height += height;
            }
        }

        /// <summary>
        /// 加载百度渠道的关联站点
        /// </summary>
        private void LoadBaiduRedioButton()
        {
            //获取此key所关联的不同站点下的账户信息
            Pro.Model.SqlWhere where = new SqlWhere();
            where.ColumnName = Pro.Model.Baidu.EAccount.CAPTION_BD_ACCOUNT.ToString();
            where.Connection = ConnectionSign.And;
            where.Search = SearchSign.Equal;
            where.Value = mKey.Key;
            // Filters on the Baidu account caption column; unlike the other loaders, this one also
            // uses the row's RegDomain.
            var vaccList = Pro.Bll.Baidu.BAccount.GetList(mKey, new List<Pro.Model.SqlWhere>() { where });
            Pro.Model.Baidu.VAccount vAccount;
            if (vaccList != null && vaccList.Count > 0)
            {
                vAccount = vaccList[0];
                //当数据库没有或者为空时不创建按钮
                if (string.IsNullOrEmpty(vAccount.domains) || vAccount.domains == "[]")
                {
                    // An empty domain list is accepted when RegDomain is set, so that domain alone
                    // still gets a button.
                    if (string.IsNullOrEmpty(vAccount.RegDomain)) return;
                }
                string[] regDomain = MyJson.Deserialize<string[]>(vAccount.domains);
                List<string> urlList = new List<string>();
                if (regDomain != null)
                {
                    urlList.AddRange(regDomain.Distinct());
                }
                // RegDomain is appended last if missing: domains ["a.com","b.com"] with RegDomain
                // "c.com" give three buttons and a height gain of 20.
                if (!urlList.Contains(vAccount.RegDomain))
                {
                    urlList.Add(vAccount.RegDomain);
                }
                //不同的按钮排列按照一定的距离进行，所以需要记录下来
                double height = 0;
                for (int i = 0; i < urlList.Count; i++)
                {
                    if (!string.IsNullOrEmpty(urlList[i]))
                    {
                        System.Windows.Controls.RadioButton radio = new System.Windows.Controls.RadioButton();
                        radio.Content = urlList[i];
                        radio.Name = "myRadio" + i;
                        radio.Content = urlList[i];
                        if (i == 0)
                        {
                            radio.IsChecked = true;
                        }
                        else
                        {
                            height += 10;
                        }
                        PanelSingle.Children.Add(radio);
                    }
                }
                //每一个按钮高度要增加10，因为配置文件中固定长度，动态不能将布局撑开位置不够
                this.Height += height;
            }
        }
    }
}
