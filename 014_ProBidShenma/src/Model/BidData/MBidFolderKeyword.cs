/*
 * Declares a model class that takes all its state and behaviour from MBidFolderKeywordBase, adding
 * only an empty parameterless constructor and the INotifyPropertyChanged interface.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using log4net;
using Pro.BidShenma.BidManager.Enum;
using Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Model.BidData
{
    public class MBidFolderKeyword : MBidFolderKeywordBase, INotifyPropertyChanged
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MBidFolderKeyword()
        {
        }


    }
}
