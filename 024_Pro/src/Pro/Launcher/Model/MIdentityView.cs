/*
 * Holds one identity name for data binding: setting IdName stores the value and then raises
 * PropertyChanged with "IdName", so bound views re-read it. The name starts as an empty string
 * until assigned.
 */
using System.ComponentModel;

namespace Pro.Launcher.Model
{
    /// <summary>
    /// 社区身份数据视图
    /// </summary>
    public class MIdentityView : INotifyPropertyChanged
    {
        #region 属性定义
        /// <summary>
        /// 身份名字
        /// </summary>
        public string IdName
        {
            get
            {
                return this.m_IdentityName;
            }
            set
            {
                // The notification fires on every assignment, even when the new value equals the
                // old one.
                this.m_IdentityName = value;
                //通知属性已改变
                this.NotifyPropertyChanged("IdName");
            }
        }
        #endregion

        #region 内部变量定义
        /// <summary>
        /// 社区身份的名称
        /// </summary>
        string m_IdentityName = string.Empty;
        #endregion

        #region INotifyPropertyChanged 成员

        // 实现 INotifyPropertyChanged 接口                
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// 通知属性已改变
        /// </summary>
        /// <param name="info"></param>
        public virtual void NotifyPropertyChanged(string info)
        {
            // With no subscribers nothing is raised; the string passed must match the property
            // name for bindings to react.
            if (PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        #endregion
    }
}
