/*
 * Asks how to stop bidding for a number of keywords and reports the choice through DResult. The
 * AutoStop option gives OK, the other option gives Abort, and Cancel or any other close leaves
 * Cancel. SetBidStop and SetCancleStop change the wording of the same dialog for pausing or for
 * cancelling.
 */
using System.Windows;
using Pro.Model;
using Pro.ProjectInterfaces;

namespace Pro.ProBiddingAd.Baidu.Editor.View
{
    /// <summary>
    /// 停止调价对话框
    /// 此功能模块只有在广告计划，广告组，关键词下某些列表中才被触发
    /// </summary>
    public partial class BidKeywordStop : FixedWindow
    {
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="keywordCount">关键词个数</param>
        public BidKeywordStop(int keywordCount)
        {
            InitializeComponent();
            // The keyword count is shown in the description panel.
            this.AdvancedPanel_Descript.Digital = keywordCount;

            Button_Ok.Click += new RoutedEventHandler(Button_Ok_Click);
            Button_Cancle.Click += new RoutedEventHandler(Button_Cancle_Click);

            //默认为等待本轮暂停任务
            this.RadioButton_AutoStop.IsChecked = true;
        }

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Button_Cancle_Click(object sender, RoutedEventArgs e)
        {
            // Set to Cancel explicitly, the same value a close by any other route leaves.
            DResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// 确定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Button_Ok_Click(object sender, RoutedEventArgs e)
        {
            // OK means wait for the current round to end, and any other selection reports Abort.
            if (this.RadioButton_AutoStop.IsChecked.Value)
            {
                DResult = System.Windows.Forms.DialogResult.OK;
            }
            else
            {
                DResult = System.Windows.Forms.DialogResult.Abort;
            }
            this.Close();
        }

        private DBKey DBBiddingKey = new DBKey()
        {
            Type = DBType.Bidding,
            Key = string.Empty
        };

        /// <summary>
        /// 设置为暂停调价样式
        /// </summary>
        public void SetBidStop()
        {
            this.Title = "暂停调价";
            this.LabTs.Content = "请对需要暂停的关键词选择处理方式:";
            this.RadioButton_AutoStop.Content = "等待本轮结束后停止调价";
            // Both styles use the same height of 225.
            this.Height = 225;
        }

        /// <summary>
        /// 设置为取消调价样式
        /// </summary>
        public void SetCancleStop()
        {
            this.Title = "取消调价";
            this.LabTs.Content = "取消调价会删除关键词的调价规则。请对取消的关键词选择处理方式：";
            this.RadioButton_AutoStop.Content = "等待本轮结束后取消调价";
            this.Height = 225;
        }

        /// <summary>
        /// Starts as Cancel, so a window closed by its title bar reports Cancel.
        /// </summary>
        public System.Windows.Forms.DialogResult DResult = System.Windows.Forms.DialogResult.Cancel;  
    }
}
