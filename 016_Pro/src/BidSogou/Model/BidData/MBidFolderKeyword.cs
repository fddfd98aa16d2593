/*
 * Folder-keyword entity that adds only a public parameterless constructor to
 * MBidFolderKeywordBase. Its data and the PropertyChanged event required by INotifyPropertyChanged
 * must come from the base class.
 */
using System.ComponentModel;
using Newtonsoft.Json;
using log4net;
using Pro.BidSogou.Common;
using Pro.BidSogou.Model.BidData.ColumnName;
using Pro.BidSogou.Enum;

//****************************************************************************************************
//                       此代码是根据数据表自动生成的
//****************************************************************************************************

namespace Pro.BidSogou.Model.BidData
{
    public class MBidFolderKeyword : MBidFolderKeywordBase, INotifyPropertyChanged
    {        
#region Constructors
        public MBidFolderKeyword()
        {
        }
        #endregion
    }
}
