/*
 * Wraps one visitor record for the list and the CSV export. The constructor copies six values from
 * an MGetVisitorResult. Each setter stores its value and raises a change notification through
 * OwnerNotifyModel, so bound cells refresh when a value changes, such as isMalice after a
 * blacklist toggle.
 */
using Pro.ProjectInterfaces.Model;
using Pro.ProPreventMaliciousClick.Model;
using System.Windows.Input;

namespace Pro.ProPreventMaliciousClick.CenterGrid
{
    public class VisitorViewModel : OwnerNotifyModel
    {
        private string _ip;
        private string _uuid;
        private string _date;
        private string _region;
        private int _count;
        private bool _isMalice;

        /// <summary>
        /// Stays null unless a command is assigned after construction; the page's list rows get
        /// one, export rows do not.
        /// </summary>
        private ICommand _command_Operation = null;
        /// <summary>
        /// Assigns through the property setters, so each copied value raises its own change
        /// notification.
        /// </summary>
        public VisitorViewModel(MGetVisitorResult result)
        {
            this.ip = result.ip;
            this.uuid = result.uuid;
            this.region = result.region;
            this.date = result.date;
            this.count = result.count;
            this.isMalice = result.isMalice;
        }

        public string ip
        {
            get
            {
                return _ip;
            }

            set
            {
                _ip = value;
                OnPropertyChanged("ip");
            }
        }

        public string uuid
        {
            get
            {
                return _uuid;
            }

            set
            {
                _uuid = value;
                OnPropertyChanged("uuid");
            }
        }

        /// <summary>
        /// Kept as the server's string; the export converts it to a number before formatting.
        /// </summary>
        public string date
        {
            get
            {
                return _date;
            }

            set
            {
                _date = value;
                OnPropertyChanged("date");
            }
        }

        public string region
        {
            get
            {
                return _region;
            }

            set
            {
                _region = value;
                OnPropertyChanged("region");
            }
        }

        public int count
        {
            get
            {
                return _count;
            }

            set
            {
                _count = value;
                OnPropertyChanged("count");
            }
        }

        /// <summary>
        /// Flipped by the page when its IP is added to or removed from the blacklist, and the row's
        /// bound display follows.
        /// </summary>
        public bool isMalice
        {
            get { return _isMalice; }
            set
            {
                _isMalice = value;
                OnPropertyChanged("isMalice");
            }
        }

        public ICommand command_Operation
        {
            get { return _command_Operation; }
            set
            {
                _command_Operation = value;
                OnPropertyChanged("command_Operation");
            }
        }
    }
}
