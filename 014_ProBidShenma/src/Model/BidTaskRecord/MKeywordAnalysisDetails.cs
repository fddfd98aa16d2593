/*
 * Has an empty body, so it inherits all members from MKeywordAnalysisDetailsBase unchanged.
 */
using System.ComponentModel;
using System.Data.SqlClient;
using System.Windows.Media.Effects;
using System.Linq.Expressions;


namespace Pro.BidShenma.Model.BidTaskRecord
{
    public class MKeywordAnalysisDetails : MKeywordAnalysisDetailsBase, System.ComponentModel.INotifyPropertyChanged
    {
    }
}
