using System.ComponentModel;

namespace Pro.Model.General
{
    /// <summary>
    /// A bindable model: tells its views of a changed property.
    /// </summary>
    public class GeneralNotifyModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
