/*
 * Bindable model for one display item: a title and text, a detail command with its label, tooltip
 * and visibility, and a level, state and unit taken from project enums. Each setter stores the
 * value and then raises PropertyChanged with the property's name, so bound controls refresh. It
 * raises the event even when the new value equals the old one.
 */
using System.ComponentModel;
using System.Windows.Input;
using System.Windows;
using Pro.GallaLor.MyEnum;

namespace Pro.GallaLor.Control.Component
{
    public class MPhysicalItem : INotifyPropertyChanged
    {
        /// <summary>
        /// 标题
        /// </summary>
        private string _title;
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                // The literal must match the property name exactly, or bindings on Title will not
                // see the change; the same holds for every setter below.
                OnPropertyChanged("Title");
            }
        }
        /// <summary>
        /// 显示文本
        /// </summary>
        private string _text;
        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                OnPropertyChanged("Text");
            }
        }
        /// <summary>
        /// 详细查看
        /// </summary>
        private ICommand _detailCommand;
        public ICommand DetailCommand
        {
            get { return _detailCommand; }
            // Any ICommand can be assigned; the setter only stores and announces it, so enabling
            // depends on that command's own CanExecute.
            set
            {
                _detailCommand = value;
                OnPropertyChanged("DetailCommand");
            }
        }
        /// <summary>
        /// 详细文本
        /// </summary>
        private string _commandText;
        public string CommandText
        {
            get { return _commandText; }
            set
            {
                _commandText = value;
                OnPropertyChanged("CommandText");
            }
        }
        /// <summary>
        /// 详细提示
        /// </summary>
        private string _commandTip;
        public string CommandTip
        {
            get { return _commandTip; }
            set
            {
                _commandTip = value;
                OnPropertyChanged("CommandTip");
            }
        }
        /// <summary>
        /// 详细可见性
        /// </summary>
        private Visibility _commandVisibility;
        /// <summary>
        /// Stays Visibility.Visible, the enum's zero value, until a caller sets it.
        /// </summary>
        public Visibility CommandVisibility
        {
            get { return _commandVisibility; }
            set
            {
                _commandVisibility = value;
                OnPropertyChanged("CommandVisibility");
            }
        }
        /// <summary>
        /// Like State and Unit, this starts at the enum value 0 until it is set.
        /// </summary>
        private PhyLevel _level;
        /// <summary>
        /// 当前等级
        /// </summary>
        public PhyLevel Level
        {
            get { return _level; }
            set
            {
                _level = value;
                OnPropertyChanged("Level");
            }
        }
        private PhyState _state;
        /// <summary>
        /// 当前状态
        /// </summary>
        public PhyState State
        {
            get { return _state; }
            set
            {
                _state = value;
                OnPropertyChanged("State");
            }
        }

        private EPhysicalUnit _Unit;
        /// <summary>
        /// 单位
        /// </summary>
        public EPhysicalUnit Unit
        {
            get { return _Unit; }
            set
            {
                _Unit = value;
                OnPropertyChanged("Unit");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public so callers can also raise a notification by name; the null check skips raising
        /// when no handler is attached.
        /// </summary>
        public void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }

}
