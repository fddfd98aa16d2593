/*
 * Static relay that lets any code raise ShowEvent or HideEvent; Show and Hide do nothing without
 * subscribers.
 */
using System;

namespace Pro.BidQH360.Client.ExControls.Windows
{
    public class PopupWindowHelper
    {
        public static event Action ShowEvent;
        public static event Action HideEvent;

        public static void Show() { if (ShowEvent != null) ShowEvent(); }
        public static void Hide() { if (HideEvent != null) HideEvent(); }
    }
}
