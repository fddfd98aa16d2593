/*
 * Shows the current account's domains as radio buttons in a modal-style window and returns the one
 * chosen. Domains come from two JSON string-array fields of the account, merged without
 * duplicates, and the first one listed starts checked. OK copies the checked button's text into
 * Tag and sets ReturnResult to true; Cancel sets ReturnResult to false; both close the window. The
 * window grows taller by 10 for each button after the first.
 */
using Pro.Bll.Shenma;
using Pro.Bll;
using Pro.Common;
using Pro.Model.Shenma;
using Pro.ProjectInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Pro.ProShenma.Selecter.View
{
    /// <summary>
    /// AccountUrlSelecter.xaml 的交互逻辑
    /// </summary>
    public partial class AccountUrlSelecter : FixedWindow
    {
        /// <summary>
        /// Lets the opener tell, after Close, whether the window was closed by OK (true) or by
        /// Cancel (false).
        /// </summary>
        public bool ReturnResult = false;
        public AccountUrlSelecter()
        {
            InitializeComponent();
            BtnCancle.Click += new RoutedEventHandler(BtnCancle_Click);
            BtnSure.Click += new RoutedEventHandler(BtnSure_Click);
            LoadRedioButton();
        }

        void BtnSure_Click(object sender, RoutedEventArgs e)
        {
            // Buttons added to the same panel without a GroupName form one radio group, so at most
            // one is checked; if none is, Tag is left unchanged.
            for (int i = 0; i < PanelSingle.Children.Count; i++)
            {
                RadioButton redio = PanelSingle.Children[i] as RadioButton;
                if (redio != null)
                {
                    if (redio.IsChecked == true)
                    {
                        Tag = redio.Content;
                    }
                }
            }
            ReturnResult = true;
            this.Close();
        }

        void BtnCancle_Click(object sender, RoutedEventArgs e)
        {
            ReturnResult = false;
            this.Close();
        }
        private void LoadRedioButton()
        {
            // Returns early, leaving the list empty, only when both the domains field and
            // RegDomain are empty (an empty JSON array counts as empty for the domains field).
            if (string.IsNullOrEmpty(Bll.ShenmaGlobal.CurrentAccount.domains) || ShenmaGlobal.CurrentAccount.domains == "[]")
            {
                if (string.IsNullOrEmpty(Bll.ShenmaGlobal.CurrentAccount.RegDomain))
                {
                    return;
                }
            }

            // The domains field is parsed as a JSON array of strings; Distinct drops repeats
            // before RegDomain entries are merged in.
            var user = MyJson.Deserialize<string[]>(Bll.ShenmaGlobal.CurrentAccount.domains);
            List<string> mlist = new List<string>();
            if (user != null)
            {
                mlist.AddRange(user.Distinct());
            }

            // A comma means RegDomain holds several entries, and each one not already listed is
            // appended.
            if (!string.IsNullOrEmpty(Bll.ShenmaGlobal.CurrentAccount.RegDomain) && Bll.ShenmaGlobal.CurrentAccount.RegDomain.Contains(','))
            {
                string[] sid = MyJson.Deserialize<string[]>(Bll.ShenmaGlobal.CurrentAccount.RegDomain);
                foreach (string dicExclude in sid)
                {
                    if (!mlist.Contains(dicExclude))
                    {
                        mlist.Add(dicExclude);
                    }
                }
            }
            else if (!string.IsNullOrEmpty(Bll.ShenmaGlobal.CurrentAccount.RegDomain))
            {
                // Without a comma only the first parsed entry is used, and only if it isn't
                // already listed.
                string[] hh = MyJson.Deserialize<string[]>(Bll.ShenmaGlobal.CurrentAccount.RegDomain);
                if (hh != null && hh.Length > 0 && !mlist.Contains(hh[0]))
                {
                    mlist.Add(hh[0]);
                }
            }

            double HeightNumber = 0;//默认是再基础算上增加的，第一条之后每条增加10；
            for (int i = 0; i < mlist.Count; i++)
            {
                // Empty entries get no button, but i still advances, so button names follow list
                // positions, not button order.
                if (!string.IsNullOrEmpty(mlist[i]))
                {

                    RadioButton redio = new RadioButton();
                    redio.Content = mlist[i];
                    redio.Name = "myRadio" + i.ToString();
                    redio.Content = mlist[i];
                    if (i == 0)
                    {
                        redio.IsChecked = true;
                    }
                    else
                    {
                        // Each domain after the first adds 10 to the height: 3 domains raise it by
                        // 20.
                        HeightNumber += 10;
                    }
                    this.PanelSingle.Children.Add(redio);
                }

            }
            this.Height += HeightNumber;
        }
    }
}
