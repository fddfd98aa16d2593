/*
 * Extends the bid rule base with separate PC and mobile bid prices. Each setter stores the value
 * and then raises a change notification named after the property.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Windows.Media.Effects;
using System.Linq.Expressions;


namespace Pro.BidShenma.Model.BidTaskRecord
{
    public class MBidRKeywordRules : MBidRKeywordRulesBase, System.ComponentModel.INotifyPropertyChanged
    {
        // PC出价
        private Double _PcPrice;
        // 移动出价
        private Double _MbPrice;

        public Double MbPrice
        {
            get { return _MbPrice; }
            // The value is stored before notifying, so a listener that reads MbPrice back gets the
            // new value. Any double, including negative ones, is kept as given.
            set { _MbPrice = value; NotifyPropertyChanged("MbPrice"); }
        }
        public Double PcPrice
        {
            get { return _PcPrice; }
            set { _PcPrice = value; NotifyPropertyChanged("PcPrice"); }
        }
    }
}
