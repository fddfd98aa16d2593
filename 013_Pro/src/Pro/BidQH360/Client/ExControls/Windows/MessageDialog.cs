using System.Windows;

namespace Pro.BidQH360.Client.ExControls.Windows
{
    /// <summary>
    /// The 360 bid client's message box: the program's message dialog (MelriRio.MessageDialog).
    /// </summary>
    public static class MessageDialog
    {
        public static MessageBoxResult Show(string messageBoxText)
        {
            return MelriRio.MessageDialog.Show(messageBoxText);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption)
        {
            return MelriRio.MessageDialog.Show(messageBoxText, caption);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            return MelriRio.MessageDialog.Show(messageBoxText, caption, button);
        }

        /// <summary>按客户端的按钮组显示，交回按下的按钮。</summary>
        public static MessageResult Show(string messageBoxText, string caption, MessageButton button)
        {
            MessageBoxResult result = MelriRio.MessageDialog.Show(messageBoxText, caption, button == MessageButton.OKCancel ? MessageBoxButton.OKCancel : MessageBoxButton.OK);
            return result == MessageBoxResult.OK ? MessageResult.OK : MessageResult.Cancel;
        }

        /// <summary>关掉开着的消息框（如关闭前的确认框）。</summary>
        public static void Close()
        {
            if (Application.Current == null) return;
            foreach (Window window in System.Linq.Enumerable.ToList(System.Linq.Enumerable.OfType<Window>(Application.Current.Windows)))
            {
                if (window is MelriRio.MessageTipDialog) window.Close();
            }
        }

        /// <summary>警告提示（只有确定按钮）。</summary>
        public static void Warning(string messageBoxText, string caption = "提示")
        {
            MelriRio.MessageDialog.Show(messageBoxText, caption, MessageBoxButton.OK);
        }
    }

    /// <summary>客户端消息框的按钮组。</summary>
    public enum MessageButton
    {
        OK,
        OKCancel
    }

    /// <summary>客户端消息框按下的按钮。</summary>
    public enum MessageResult
    {
        OK,
        Cancel
    }
}
