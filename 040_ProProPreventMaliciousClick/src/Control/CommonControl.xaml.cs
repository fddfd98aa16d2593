/*
 * Dialog window whose list can be fully selected or cleared through a header check box, with Save
 * and Cancel buttons that close it with ReturnResult set. The constructor wires the buttons and
 * the list's selection event; the header box is captured in cb when it loads or is clicked, and
 * each selection change then sets it to checked, unchecked or indeterminate. Save runs SureEvent
 * first, and a handler can keep the window open by setting ReturnResult to false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Windows.Controls;
using MelriRio;
using Pro.ProjectInterfaces;

namespace Pro.ProPreventMaliciousClick.Control
{
    /// <summary>
    /// CommonControl.xaml 的交互逻辑
    /// </summary>
    public partial class CommonControl : FixedWindow
    {
        public CommonControl()
        {
            InitializeComponent();
            //设置
            this.Button_Cancle.Click+=(new RoutedEventHandler(this.Button_Cancle_Click));
            this.Button_Save.Click+=(new RoutedEventHandler(this.Button_Save_Click));
            this.ListView_BlackList.SelectionChanged +=(new SelectionChangedEventHandler(this.lvResult_SelectionChanged));

        }


        #region CheckBox事件

        /// <summary>
        /// Header check box, set by SelectAll_Loaded or CheckBox_Click; lvResult_SelectionChanged
        /// dereferences it, so it must be set before the selection changes.
        /// </summary>
        System.Windows.Controls.CheckBox cb;


        private void lvResult_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // All items selected gives checked, some gives indeterminate (null), none gives
            // unchecked. Example: 3 of 5 selected gives null.
            if (this.ListView_BlackList.SelectedItems.Count > 0)
            {
                if (this.ListView_BlackList.SelectedItems.Count == this.ListView_BlackList.Items.Count)
                {
                    cb.IsChecked = true;
                }
                else
                {
                    cb.IsChecked = null;
                }
            }
            else
            {
                cb.IsChecked = false;
            }
        }


        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            // 所有被选上的子复选框
            cb = (System.Windows.Controls.CheckBox)e.Source;
            if (cb.IsChecked.HasValue && cb.IsChecked.Value)
            {
                this.ListView_BlackList.SelectAll();
            }
            else
            {
                // Index -1 clears the selection, which in turn unchecks cb through
                // lvResult_SelectionChanged.
                this.ListView_BlackList.SelectedIndex = -1;
            }
        }

        private void SelectAll_Loaded(object sender, RoutedEventArgs e)
        {
            //母复选框事件
            cb = (System.Windows.Controls.CheckBox)sender;
        }
        #endregion

        #region 其它
        public Boolean ReturnResult
        {
            get { return returnResult; }
            set { returnResult = value; }
        }
        private Boolean returnResult = true;

        public RoutedEventHandler SureEvent;


        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            if (SureEvent!=null)
            {
                SureEvent(sender,e);
            }

            if (!ReturnResult)
                return;
            ReturnResult = true;
            this.Close();
        }

        private void Button_Cancle_Click(object sender, RoutedEventArgs e)
        {
            // Cancel closes without running SureEvent and always reports false.
            ReturnResult = false;
            this.Close();
        } 
        #endregion
    }
}
