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
    }
}
