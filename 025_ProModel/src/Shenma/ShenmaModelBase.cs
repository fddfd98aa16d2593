using System.ComponentModel;

namespace Pro.Model.Shenma
{
    /// <summary>
    /// Change notice shared by the Shenma row models (plans, groups, keywords, creatives ...).
    /// </summary>
    public class ShenmaModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string info)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
