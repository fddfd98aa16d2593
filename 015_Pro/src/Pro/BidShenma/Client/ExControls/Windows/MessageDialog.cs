using System.Windows;

namespace Pro.BidShenma.Client.ExControls.Windows
{
    /// <summary>
    /// 神马竞价客户端的消息框：交给程序的消息框（MelriRio.MessageDialog）显示。
    /// </summary>
    public static class MessageDialog
    {
        public static MessageBoxResult Show(string text)
        {
            return MelriRio.MessageDialog.Show(text);
        }

        public static MessageBoxResult Show(string text, string caption)
        {
            return MelriRio.MessageDialog.Show(text, caption);
        }

        public static MessageBoxResult Show(string text, string caption, MessageBoxButton button)
        {
            return MelriRio.MessageDialog.Show(text, caption, button);
        }

        /// <summary>按 UCMessageForm 的按钮显示，确定时为 Yes。</summary>
        public static UCMessageForm.EDialogResult Show(string text, UCMessageForm.EMessageButtons buttons)
        {
            MessageBoxButton button = buttons == UCMessageForm.EMessageButtons.确定取消 ? MessageBoxButton.OKCancel : MessageBoxButton.OK;
            return MelriRio.MessageDialog.Show(text, "提示", button) == MessageBoxResult.OK ? UCMessageForm.EDialogResult.Yes : UCMessageForm.EDialogResult.No;
        }

        public static MessageBoxResult Show(Window owner, string text, string caption, MessageBoxButton button)
        {
            return MelriRio.MessageDialog.Show(owner, text, caption, button);
        }
    }
}
