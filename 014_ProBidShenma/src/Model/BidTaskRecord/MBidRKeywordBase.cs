using System;
using System.ComponentModel;

namespace Pro.BidShenma.Model.BidTaskRecord
{
    /// <summary>
    /// 竞价记录关键词
    /// </summary>
    public class MBidRKeywordBase : INotifyPropertyChanged
    {



        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
        }
    }
}
