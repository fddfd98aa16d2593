using System.ComponentModel;
using System.Reflection;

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

        /// <summary>
        /// Takes every readable and writable value of the other row (of the same or a derived
        /// type), through the setters, so the change flags and notices follow.
        /// </summary>
        public void CopyValuesFrom(object other)
        {
            if (other == null) return;
            foreach (PropertyInfo p in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!p.CanRead || !p.CanWrite || p.GetIndexParameters().Length > 0) continue;
                PropertyInfo source = other.GetType().GetProperty(p.Name, BindingFlags.Public | BindingFlags.Instance);
                if (source != null && source.CanRead && p.PropertyType.IsAssignableFrom(source.PropertyType))
                {
                    p.SetValue(this, source.GetValue(other, null), null);
                }
            }
        }
    }
}
