/*
 * Filter state that DownloadSingle's Filter reads; IsSearchEnable null disables the state filter.
 */
using Jw.Common;

namespace Pro.BidShenma.Client.Controls.Download;

public class SearchModel
{
    public EPlatform PlatformType = (EPlatform)(-1);
    public bool? IsSearchEnable;
    public string SearchText = string.Empty;
}
