using System.Windows.Controls;

namespace Pro.ProBiddingAd.Shenma.Editor.View
{
    /// <summary>
    /// Picker of the bid schedule: once, daily between two times, or on chosen week days.
    /// </summary>
    public class AddBidding_DTime : UserControl
    {
    }
}
