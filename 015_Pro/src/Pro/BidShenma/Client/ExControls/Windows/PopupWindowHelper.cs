namespace Pro.BidShenma.Client.ExControls.Windows
{
    using System;

    /// <summary>
    /// Popup的辅助类
    /// </summary>
    public class PopupWindowHelper
    {
        /// <summary>
        /// The Show event
        /// </summary>
        public static event Action ShowEvent;

        /// <summary>
        /// The Hide event
        /// </summary>
        public static event Action HideEvent;

        /// <summary>
        /// Shows this instance.
        /// </summary>
        public static void Show()
        {
            // With no subscribers the event is null, so Show is a no-op.
            if (null!=ShowEvent)
            {
                // Static event: subscribers stay referenced until they unsubscribe, which keeps
                // them alive.
                ShowEvent();
            }
        }

        /// <summary>
        /// Hides this instance.
        /// </summary>
        public static void Hide()
        {
            // With no subscribers Hide does nothing.
            if (null != HideEvent)
            {
                HideEvent ();
            }
        }
    }
}
