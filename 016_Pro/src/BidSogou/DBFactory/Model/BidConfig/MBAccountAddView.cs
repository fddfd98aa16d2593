using System.Collections.ObjectModel;
using System.ComponentModel;
using Pro.Bidding.Enum;
using Pro.BidSogou.BidManager.Model;

namespace Pro.BidSogou.DBFactory.Model.BidConfig
{
    /// <summary>
    /// 极速竞价里的一个账户（界面行）；两个视图按 AccountID 相等。
    /// </summary>
    public class MBAccountAddView : INotifyPropertyChanged
    {
        private ESpeedAccountLoginStatus loginStatus;
        private BidEnum.EBiddingPause pause;

        public string ItemuuId { get; set; }
        public long AccountID { get; set; }
        public string AccountName { get; set; }
        public string Password { get; set; }
        public string Token { get; set; }
        public BidEnum.EAccountType AccountType { get; set; }
        public string Question { get; set; }
        public long QuestionId { get; set; }
        public string LoginMobile { get; set; }

        public ESpeedAccountLoginStatus LoginStatus
        {
            get { return loginStatus; }
            set { loginStatus = value; OnPropertyChanged("LoginStatus"); }
        }

        public BidEnum.EBiddingPause Pause
        {
            get { return pause; }
            set { pause = value; OnPropertyChanged("Pause"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// 交给登录队列的账户（登录名即账户名）。
        /// </summary>
        public MLoginAccount CopyLoginAccount()
        {
            return new MLoginAccount
            {
                AccountId = AccountID,
                AccountName = AccountName,
                LoginName = AccountName,
                LoginPassword = Password,
                LoginType = AccountType,
                LoginMobile = LoginMobile,
                Question = Question,
                QuestionId = QuestionId
            };
        }

        public override bool Equals(object obj)
        {
            MBAccountAddView other = obj as MBAccountAddView;
            return other != null && other.AccountID == AccountID;
        }

        public override int GetHashCode()
        {
            return AccountID.GetHashCode();
        }
    }

    /// <summary>
    /// 极速竞价账户表，按账户 ID 存取。
    /// </summary>
    public class MBAccountAddViews : ObservableCollection<MBAccountAddView>
    {
        public void Remove(long accountId)
        {
            base.Remove(new MBAccountAddView { AccountID = accountId });
        }

        public MBAccountAddView this[long accountId]
        {
            get
            {
                int i = IndexOf(new MBAccountAddView { AccountID = accountId });
                return i < 0 ? null : this[i];
            }
        }
    }
}
