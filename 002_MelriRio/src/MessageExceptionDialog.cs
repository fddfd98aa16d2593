using System.Windows;

namespace MelriRio
{
    /// <summary>
    /// Tells the user that an operation failed: a modal message with the error caption and an OK
    /// button.
    /// </summary>
    public static class MessageExceptionDialog
    {
        public static MessageBoxResult Show(Window owner, string message)
        {
            return MessageDialog.Show(owner, message, "错误", MessageBoxButton.OK);
        }
    }
}
