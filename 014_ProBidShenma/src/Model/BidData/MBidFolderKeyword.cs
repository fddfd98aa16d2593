using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Prilarix.Common.DataBean;
using Prilarix.Common.Util;
using Prilarix.DBSqlite;
using log4net;
using Pro.BidShenma.Config;
using Pro.BidShenma.Enum;
using Pro.BidShenma.Model.BidData.ColumnName;
using Pro.BidShenma.Model.TaskType;
using Pro.Common.Util;

namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// Everything shown here is inherited from MBidFolderKeywordBase. The constructor adds no setup
    /// of its own.
    /// </summary>
    public class MBidFolderKeyword : MBidFolderKeywordBase, INotifyPropertyChanged
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MBidFolderKeyword()
        {
        }


    }
}
