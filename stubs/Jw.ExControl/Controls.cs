// Stand-in for the maker's Jw.ExControl library: a pop-up user control, the download-history list it shows, and the
// platform web sign-in confirmation (the platforms' sign-in pages are not reachable here, so it is always declined).
using System;
using System.Windows.Controls;
using Jw.Common;
using Jw.SDK.Xiaolu.HistoryTask;

namespace Jw.ExControl
{
    public class UserControlPopup : UserControl { }

    /// <summary>The list of download tasks; the hosting view supplies what cancel, retry and clear do.</summary>
    public class ExHistoryTask : UserControl
    {
        public event Action<HistoryTaskItem> CancelEvent;

        public Action<HistoryTaskItem> ResetTask { get; set; }

        public Func<bool> DeleteRecords { get; set; }
    }

    public static class WebLoginManager
    {
        /// <summary>Asks the user to authorise the platform on its web page; no such page is reachable here.</summary>
        public static bool ConfirmAuthShow(string url, EPlatform platform, object owner) => false;
    }
}

namespace Jw.SDK.Xiaolu.HistoryTask
{
    using Jw.SDK;

    public enum ETaskType { Account, Report, Creative }

    public class HistoryTaskItem
    {
        public ETaskType TaskType { get; set; }
        public ProgressGroup Progress { get; set; }
    }
}
