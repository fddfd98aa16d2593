using System;
using System.ComponentModel;

namespace Pro.BidShenma.Model.BidTaskRecord
{
    /// <summary>
    /// 关键词分析排名
    /// </summary>
    public class MKeywordAnalysisPostionBase : INotifyPropertyChanged
    {



        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
        }
    }
}
