using System;
using System.ComponentModel;

namespace Pro.ProBiddingAd.Baidu.Model
{
    /// <summary>
    /// 调价加速账户（列表中的一行）：账户、是否加速、登录状态。
    /// 加速开关改变时调用 SetCountAction，让界面更新加速账户的数目。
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
