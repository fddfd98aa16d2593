/*
 * Shows a popup list of account items and reports which one the user picks. The constructor binds
 * the items to the list view, each wrapped as an AccPerItemExpand. Clicking an item's button
 * stores that button's long Tag in AccPerId, marks the dialog as accepted and closes it; callers
 * read AccPerId afterwards.
 */
using Jwsem.MainSDK.V2.MyModels;
using Jwsem.MainSDK.V2.MyModels.Per;
using Pro.BidQH360.AccountManager;
using Pro.BidQH360.AccountManager.Model;
using Pro.BidQH360.Client.ExControls.Windows;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using PopupWindow = Pro.BidQH360.Client.ExControls.Windows.PopupWindow;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    /// <summary>
    /// PerList.xaml 的交互逻辑
    /// </summary>
    public partial class PerList:PopupWindow
    {
        /// <summary>
        /// Stays -1 unless an item button with a long Tag is clicked.
        /// </summary>
        public long AccPerId;
        public PerList(List<AccPerItem> accpers)
        {
            AccPerId = -1;
            InitializeComponent();
            DrawList(accpers);
        }

        void DrawList(List<AccPerItem> a)
        {
            List<AccPerItemExpand> ls = new List<AccPerItemExpand>();
            foreach (AccPerItem t in a)
            {
                AccPerItemExpand t2 = new AccPerItemExpand();
                t2.CopyFromItem(t); 
                ls.Add(t2);
            }
            ListView_Account.ItemsSource = ls; 
        }

        private void Button_Item_Click(object aSender, RoutedEventArgs e)
        {
            Button t = aSender as Button;
            if (t == null) return; 
            long sid;
            // Buttons whose Tag is not a boxed long are ignored and leave the popup open, so an
            // int Tag would not match here.
            if (t.Tag is long)
            {
                sid = (long)t.Tag;
                AccPerId = sid;
                this.DialogResult = true;
                Close();
            }
        }
    }
}
