/*
 * Holds one account's display data as a bindable model, and each setter raises a change
 * notification named after its property. ItemState sets the visibility and tooltip text of a
 * status indicator. Quotas feeds ItemState, so a value below 1000 switches the item to AddQuotas.
 * The delete and rebind commands do no work themselves: they raise events that carry the item, and
 * subscribers act on it.
 */
using Pro.Model.General;
using Pro.RoutedProtocol;
using System.Windows.Input;
using Pro.ProjectInterfaces;
using System.Windows;

namespace Pro.DeskTopVip.AccountControl.Model
{
    /// <summary>
    /// 账户项目模型
    /// <remarks>继承至<see cref="Pro.Model.General.GeneralNotifyModel"/></remarks>
    /// </summary>
    public class MAccountItem : GeneralNotifyModel
    {
        private string _AccountId;

        /// <summary>
        /// 获取或设置账户Id
        /// </summary>
        public string AccountId
        {
            get { return _AccountId; }
            set { _AccountId = value; base.OnPropertyChanged("AccountId"); }
        }
        private string _AccountPassword;

        /// <summary>
        /// 获取或设置账户密码
        /// </summary>
        public string AccountPassword
        {
            get { return _AccountPassword; }
            set { _AccountPassword = value; base.OnPropertyChanged("AccountPassword"); }
        }
        private string _AccountToken;

        /// <summary>
        /// 获取或设置账户Token
        /// </summary>
        public string AccountToken
        {
            get { return _AccountToken; }
            set { _AccountToken = value; base.OnPropertyChanged("AccountToken"); }
        }
        private string _CustomerId;

        /// <summary>
        /// 获取或设置客户Id
        /// </summary>
        public string CustomerId
        {
            get { return _CustomerId; }
            set { _CustomerId = value; base.OnPropertyChanged("CustomerId"); }
        }
        private StateType _State;

        /// <summary>
        /// 获取或设置状态
        /// </summary>
        public StateType State
        {
            get { return _State; }
            set { _State = value; base.OnPropertyChanged("State"); }
        }
        /// <summary>
        /// Setting this, even to its current value, recomputes ItemStateVisible and
        /// ItemStateToolTip, and the ItemState notification goes out before those two update.
        /// </summary>
        private MAccountItemState _ItemState;

        /// <summary>
        /// 获取或设置账户项目模型状态
        /// </summary>
        public MAccountItemState ItemState
        {
            get { return _ItemState; }
            set { _ItemState = value; base.OnPropertyChanged("ItemState"); ItemStateChanged(); }
        }

        /// <summary>
        /// Setting this can change ItemState as a side effect, through ItemQuotasChanged.
        /// </summary>
        private long _Quotas;

        /// <summary>
        /// 获取或设置配额提示
        /// </summary>
        public long Quotas
        {
            get { return _Quotas; }
            // _Quotas is assigned before ItemQuotasChanged runs, so the AddQuotas tooltip shows
            // the new amount.
            set { _Quotas = value; base.OnPropertyChanged("Quotas"); ItemQuotasChanged(); }
        }
        private string _ItemStateToolTip;

        /// <summary>
        /// 获取或设置账户项目模型状态提示
        /// </summary>
        public string ItemStateToolTip
        {
            get { return _ItemStateToolTip; }
            set { _ItemStateToolTip = value; base.OnPropertyChanged("ItemStateToolTip"); }
        }
        /// <summary>
        /// Until ItemState is first set, this holds the enum's zero value, Visibility.Visible.
        /// </summary>
        private System.Windows.Visibility _itemStateVisible;

        /// <summary>
        /// 获取或设置显示状态
        /// </summary>
        public Visibility ItemStateVisible
        {
            get { return _itemStateVisible; }
            set { _itemStateVisible = value; base.OnPropertyChanged("ItemStateVisible"); }
        }

        private PlatformType _PlatType;

        /// <summary>
        /// 获取或设置平台类型
        /// </summary>
        public PlatformType PlatType
        {
            get { return _PlatType; }
            set { _PlatType = value; base.OnPropertyChanged("PlatType"); }
        }
        private string _Name;

        /// <summary>
        /// 获取或设置显示名称
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { _Name = value; base.OnPropertyChanged("Name"); }
        }
        private string _AccountName;

        /// <summary>
        /// 获取或设置账户名称
        /// </summary>
        public string AccountName
        {
            get { return _AccountName; }
            set { _AccountName = value; base.OnPropertyChanged("AccountName"); }
        }
        private string _Balance;

        /// <summary>
        /// 获取或设置当前余额
        /// </summary>
        public string Balance
        {
            get { return _Balance; }
            set { _Balance = value; base.OnPropertyChanged("Balance"); }
        }
        private string _BindingWords;

        /// <summary>
        /// 获取或设置绑定消费
        /// </summary>
        public string BindingWords
        {
            get { return _BindingWords; }
            set { _BindingWords = value; base.OnPropertyChanged("BindingWords"); }
        }
        private string _AverageCost;

        /// <summary>
        /// 获取或设置今日平均消费
        /// </summary>
        public string AverageCost
        {
            get { return _AverageCost; }
            set { _AverageCost = value; base.OnPropertyChanged("AverageCost"); }
        }
        private string _OverplusDays;

        /// <summary>
        /// 获取或设置剩余天数
        /// </summary>
        public string OverplusDays
        {
            get { return _OverplusDays; }
            set { _OverplusDays = value; base.OnPropertyChanged("OverplusDays"); }
        }
        private string _KeyWords;

        /// <summary>
        /// 获取或设置关键字个数
        /// </summary>
        public string KeyWords
        {
            get { return _KeyWords; }
            set { _KeyWords = value; base.OnPropertyChanged("KeyWords"); }
        }


        private ICommand _DeleteCommand;

        /// <summary>
        /// 获取或设置删除命令
        /// </summary>
        public ICommand DeleteCommand
        {
            get { return _DeleteCommand; }
            set { _DeleteCommand = value; base.OnPropertyChanged("DeleteCommand"); }
        }
        private ICommand _ReBindingCommand;

        /// <summary>
        /// 获取或设置重新绑定命令
        /// </summary>
        public ICommand ReBindingCommand
        {
            get { return _ReBindingCommand; }
            set { _ReBindingCommand = value; base.OnPropertyChanged("ReBindingCommand"); }
        }

        /// <summary>
        /// 重新绑定事件
        /// </summary>
        public event MAccountRoutedEvent AccountReBinding_Event;

        /// <summary>
        /// 删除事件
        /// </summary>
        public event MAccountRoutedEvent AccountDelete_Event;

        /// <summary>
        /// 初始化
        /// </summary>
        public MAccountItem()
        {
            // The Execute of each command goes to a private method that only forwards to the
            // matching event.
            this.ReBindingCommand = new ExcuteCommand(this.AccountReBindingExcute);
            this.DeleteCommand = new ExcuteCommand(this.AccountDeleteExcute);
        }
        #region 方法


        /// <summary>
        /// The command parameter is ignored, and subscribers always receive this item as the
        /// sender.
        /// </summary>
        private void AccountReBindingExcute(object param)
        {
            // With no subscribers, running the command does nothing.
            if (this.AccountReBinding_Event != null)
            {
                this.AccountReBinding_Event(this);
            }
        }

        private void AccountDeleteExcute(object param)
        {
            // Same pattern as rebinding, so a delete with no subscriber does not remove anything.
            if (this.AccountDelete_Event != null)
            {
                this.AccountDelete_Event(this);
            }
        }

        private void ItemStateChanged()
        {
            // Default hides the indicator but keeps the previous tooltip text, and values not
            // listed change nothing.
            switch (this.ItemState)
            {
                case MAccountItemState.Default:
                    this.ItemStateVisible = Visibility.Collapsed;
                    break;
                case MAccountItemState.ReBinding:
                    this.ItemStateVisible = Visibility.Visible;
                    this.ItemStateToolTip = "账户重绑定";
                    break;
                case MAccountItemState.ReLogon:
                    this.ItemStateVisible = Visibility.Visible;
                    this.ItemStateToolTip = "账户重登录";
                    break;
                case MAccountItemState.AddQuotas:
                    this.ItemStateVisible = Visibility.Visible;
                    // For example, with Quotas at 500 the tooltip reads 账户额度不足500！ and the
                    // indicator becomes visible.
                    this.ItemStateToolTip = string.Format("账户额度不足{0}！", this.Quotas);
                    break;
                default:
                    break;
            }
        }

        private void ItemQuotasChanged()
        {
            // Only the low side sets a state: 999 sets AddQuotas, while 1000 or more leaves
            // ItemState as it was, so an item already in AddQuotas keeps that state after its
            // quota rises.
            if (this.Quotas < 1000)
            {
                this.ItemState = MAccountItemState.AddQuotas;
            }
        }
        #endregion

    }

    /// <summary>
    /// 账户路由处理函数
    /// </summary>
    /// <param name="sender">账户</param>
    public delegate void MAccountRoutedEvent(MAccountItem sender);
}
