/*
 * Shows a toast with title, message, length choice, activation and dismissal callbacks and inline
 * buttons; CanSendToasts is checked separately.
 */
namespace Pro.Common.ToastNotifications;

public interface IToastNotificationService
{
    bool CanSendToasts { get; }

    void ShowToast(
        string title,
        string message,
        bool showLong,
        Action onToastActivated,
        Action onToastDismissed,
        params IReadOnlyList<ToastButton> buttons);
}
