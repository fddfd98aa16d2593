/*
 * Holds one flagged account as a bindable row: its name, its domain, whether its popup is open,
 * the verification code text, and seven command slots. Each setter stores the new value and then
 * raises OnPropertyChanged with the property's own name, so WPF bindings refresh. The commands are
 * assigned from outside; the class only stores and announces them.
 */
using Pro.ProjectInterfaces.Model;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows;
using Pro.ProPreventMaliciousClick.Control;

namespace Pro.ProPreventMaliciousClick.CenterGrid
{
    /// <summary>
    /// 恶意用户
    /// </summary>
    public class AccountMalicious : OwnerNotifyModel
    {
        private string _accountName;
        /// <summary>
        /// 用户名
        /// </summary>
        public string accountName
        {
            get { return _accountName; }
            // Every assignment raises a change notice, even when the value is unchanged, so bound
            // views may refresh redundantly.
            set
            {
                _accountName = value;
                // The string passed must match the property name exactly, including its lowercase
                // first letter; if the property is renamed without this string, bindings stop
                // updating.
                OnPropertyChanged("accountName");
            }
        }

        private string _accountDomain;
        /// <summary>
        /// 用户域名
        /// </summary>
        public string accountDomain
        {
            get { return _accountDomain; }
            set
            {
                // The field is written before the notice is raised, so a listener that reads
                // accountDomain during the event sees the new value.
                _accountDomain = value;
                OnPropertyChanged("accountDomain");
            }
        }

        private bool _isopen;
        /// <summary>
        /// popup的状态  开启  关闭
        /// </summary>
        public bool IsOpen
        {
            get { return _isopen; }
            set
            {
                // Bindings that watch IsOpen show or hide the popup when it turns true or false.
                _isopen = value;
                OnPropertyChanged("IsOpen");
            }
        }

        private string _code;
        /// <summary>
        /// 验证码
        /// </summary>
        public string code
        {
            get { return _code; }
            set
            {
                // The value is stored as given, with no trimming or checking, so whatever the user
                // typed reaches code.
                _code = value;
                OnPropertyChanged("code");
            }
        }

        private ICommand _command_code;
        /// <summary>
        /// 更换验证码
        /// </summary>
        public ICommand command_code
        {
            get { return _command_code; }
            set
            {
                // Notifying on a command change matters because a button bound before the command
                // was assigned would otherwise keep the old null command.
                _command_code = value;
                OnPropertyChanged("command_code");
            }
        }

        private ICommand _command_codeStatus;
        /// <summary>
        /// 验证码确认命令
        /// </summary>
        public ICommand command_codeStatus
        {
            get { return _command_codeStatus; }
            set
            {
                _command_codeStatus = value;
                OnPropertyChanged("command_codeStatus");
            }
        }

        private ICommand _command_excludeIp;
        /// <summary>
        /// 排出IP
        /// </summary>
        public ICommand command_excludeIp
        {
            get { return _command_excludeIp; }
            set
            {
                _command_excludeIp = value;
                OnPropertyChanged("command_excludeIp");
            }
        }

        private ICommand _command_setRule;
        /// <summary>
        /// 设置规则
        /// </summary>
        public ICommand command_setRule
        {
            get { return _command_setRule; }
            set
            {
                // As with the other commands, passing null clears the slot and still sends a
                // notice.
                _command_setRule = value;
                OnPropertyChanged("command_setRule");
            }
        }

        private ICommand _command_blackList;
        /// <summary>
        /// 加入黑名单
        /// </summary>
        public ICommand command_blackList
        {
            get { return _command_blackList; }
            set
            {
                _command_blackList = value;
                OnPropertyChanged("command_blackList");
            }
        }

        private ICommand _command_whiteList;
        /// <summary>
        /// 加入白名单
        /// </summary>
        public ICommand command_whiteList
        {
            get { return _command_whiteList; }
            set
            {
                _command_whiteList = value;
                OnPropertyChanged("command_whiteList");
            }
        }

        private ICommand _command_changeStatus;
        /// <summary>
        /// 改变选中项状态
        /// </summary>
        public ICommand command_changeStatus
        {
            get { return _command_changeStatus; }
            set
            {
                // This follows the same store-then-notify order as every other setter in the
                // class.
                _command_changeStatus = value;
                OnPropertyChanged("command_changeStatus");
            }
        }

        private CommonControl _commonControl;
    }
}
