using System.ComponentModel;
using System.Windows;

namespace Pro.BidQH360.Model.BidData
{
    /// <summary>
    /// 标签
    /// </summary>
    public class MTabs : MTabsBase, INotifyPropertyChanged
    {
        /// <summary>
        /// 标签是否选中
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return ischecked;
            }
            set
            {
                this.ischecked = value;
                NotifyPropertyChanged("IsChecked");
            }
        }
        private bool ischecked = false;
        /// <summary>
        /// 标签是否可用
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return enabled;
            }
            set
            {
                this.enabled = value;
                NotifyPropertyChanged("IsEnabled");
            }
        }
        private bool enabled = true;

        /// <summary>
        /// 是否显示标签名
        /// </summary>
        public Visibility TabNameVisibility
        {
            get
            {
                return tabNameVisibility;
            }
            set
            {
                this.tabNameVisibility = value;
                NotifyPropertyChanged("TabNameVisibility");
            }
        }
        /// <summary>
        /// Left unset, this is default(Visibility), which is Visibility.Visible. The tab name shows
        /// unless it is hidden explicitly.
        /// </summary>
        private Visibility tabNameVisibility;

        /// <summary>
        /// Overridden only to add the "TabColor" notification. Storage stays in the base class.
        /// </summary>
        public override string TabColor
        {
            get
            {
                return base.TabColor;
            }
            set
            {
                
                base.TabColor = value;
                NotifyPropertyChanged("TabColor");
            }
        }

        public Visibility DelVisiable
        {
            get
            {
                return delVisiable;
            }
            set
            {
                this.delVisiable = value;
                NotifyPropertyChanged("DelVisiable");
            }
        }
        /// <summary>
        /// Starts Hidden so the delete control appears only when a screen sets it.
        /// </summary>
        private Visibility delVisiable = Visibility.Hidden;

        #region public methods

        /// <summary>
        /// 浅拷贝
        /// </summary>
        /// <returns></returns>
        public MTabs Copy()
        {
            // DelVisiable is not copied, so the copy always starts with it Hidden. The setters
            // below raise PropertyChanged on the new object, which has no subscribers yet.
            MTabs newobj = new MTabs();
            newobj.TabID = this.TabID;
            newobj.TabName = this.TabName;
            newobj.IDType = this.IDType;
            newobj.TabColor = this.TabColor;
            newobj.IsChecked = this.IsChecked;
            newobj.IsEnabled = this.IsEnabled;
            newobj.TabNameVisibility = this.TabNameVisibility;
            return newobj;
        }

        /// <summary>
        /// 判断两个对象相等
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Equality uses only TabID, TabName, IDType and TabColor. Two tabs that differ only in
            // checked, enabled or visibility state compare equal. Strings compare ordinally, and
            // two null names count as equal.
            MTabs objsrc = obj as MTabs;
            if (objsrc == null)
            {
                return false;
            }
            else
            {
                return this.TabID == objsrc.TabID && 
                    this.TabName == objsrc.TabName &&
                    this.IDType == objsrc.IDType &&
                    this.TabColor == objsrc.TabColor;

            }
        }
        #endregion
    }
}
