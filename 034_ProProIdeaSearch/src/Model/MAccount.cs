/*
 * Account model for data binding. Each property setter stores the new value and then raises
 * PropertyChanged with that property's name, so bound views refresh. The event is raised on every
 * set, even when the value is unchanged.
 */
using Pro.ProjectInterfaces;
using Pro.RoutedProtocol;
using System.ComponentModel;

namespace Pro.ProIdeaSearch.Model
{
    /// <summary>
    /// 账户模型
    /// </summary>
    public class MAccount :INotifyPropertyChanged
    {
        private string _accountname;
        /// <summary>
        /// 账户名称
        /// </summary>
        public string AccountName
        {
            get { return _accountname; }
            set
            {
                _accountname = value;
                OnPropertyChanged("AccountName");
            }
        }

        private string _accountuuid;
        /// <summary>
        /// 账户系统标识
        /// </summary>
        public string Accountuuid
        {
            get { return _accountuuid; }
            set
            {
                _accountuuid = value;
                OnPropertyChanged("Accountuuid");
            }
        }




        private string _accountId;
        /// <summary>
        /// 唯一标识name
        /// </summary>
        public string AccountId
        {
            get { return _accountId; }
            set
            {
                _accountId = value;
                OnPropertyChanged("AccountId");
            }
        }

        /// <summary>
        /// The backing field and the property share the PlatformType enum type; the property's name
        /// repeats the type name.
        /// </summary>
        private PlatformType _PlatformType;
        /// <summary>
        /// 平台类型
        /// </summary>
        public PlatformType PlatformType
        {
            get { return _PlatformType; }
            set
            {
                _PlatformType = value;
                OnPropertyChanged("PlatformType");
            }
        }
        /// <summary>
        /// 属性变化通知
        /// 将实现该接口
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// 属性变化通知
        /// 将实现该接口
        /// </summary>
        /// <param name="value"></param>
        public void OnPropertyChanged(string value)
        {
            // With no subscribers the event is null, so nothing is raised. The name is passed in
            // as a string literal by each setter, so renaming a property also means changing its
            // literal.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(value));
            }
        }
    }
}
