using System;
using System.ComponentModel;

namespace Pro.ProBiddingAd.Shenma.Model
{
    /// <summary>
    /// An account added to speed up bidding (a row of the list): the account, whether it speeds
    /// up, and its sign-in state. Changing the speed-up flag calls SetCountAction, so the screen
    /// updates the number of such accounts.
    /// </summary>
    public class MBidAddAccount : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }

        public string ItemUuid { get; set; }
        public long AccountId { get; set; }
        public string AccountName { get; set; }
        public string Password { get; set; }
        public string Token { get; set; }
        public bool IsUse { get; set; }
        public Action SetCountAction { get; set; }

        private bool _IsSpeedUp;
        public bool IsSpeedUp
        {
            get { return _IsSpeedUp; }
            set
            {
                _IsSpeedUp = value;
                OnPropertyChanged("IsSpeedUp");
                if (SetCountAction != null) SetCountAction();
            }
        }

        private LoginStatusEnum _LoginStatus;
        public LoginStatusEnum LoginStatus
        {
            get { return _LoginStatus; }
            set { _LoginStatus = value; OnPropertyChanged("LoginStatus"); }
        }
    }
}
