// Stand-in for the maker's Jw.Control library: its grid, radio button, search box, busy image, buttons, drawer, pop-up
// window and message box, each the plain WPF control it extends holding what callers set.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Jw.Control
{
    public class JwDataGrid : DataGrid
    {
        public void SetSelectedAll() => SelectAll();
    }

    /// <summary>Base of a grid row record: raises change notifications.</summary>
    public class JwDataGridItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        /// <summary>The row's check box in the grid.</summary>
        public bool ProSelected { get; set; }

        /// <summary>The row's identity among the grid's items; items override it.</summary>
        public virtual string GetKey() => GetHashCode().ToString();
    }

    public class JwRadioButton : RadioButton { }
    public class JwTextBoxSearch : TextBox { }
    public class JwImageAwesome : Image { }

    public enum JwButtonStyleTag { Default, Primary, Warning, Danger, Link }

    public class JwButton : Button
    {
        public bool IsLoading { get; set; }
        public JwButtonStyleTag SetStyle { get; set; }
    }

    /// <summary>A dialog window with a description, an error line and a bar of buttons.</summary>
    public class JwWindowPopup : Window
    {
        public JwButton ButtonSubmit { get; } = new JwButton();
        public JwButton ButtonCancel { get; } = new JwButton();
        public JwButton ButtonExtend1 { get; } = new JwButton();
        public JwButton ButtonExtend2 { get; } = new JwButton();
        public JwButton ButtonExtend3 { get; } = new JwButton();
        public bool ShowButtonBar { get; set; } = true;
        public string Desc { get; set; }
        public string Error { get; set; }
    }

    public enum JwDrawerShowMode { ShowInCoverMode, ShowInPushMode }

    /// <summary>A panel that slides in from one side; raises Closed when it is shut.</summary>
    public class JwDrawer : ContentControl
    {
        private bool _isOpen;

        public Dock Dock { get; set; }
        public bool MaskCanClose { get; set; }
        public bool ShowMask { get; set; }
        public JwDrawerShowMode ShowMode { get; set; }

        public bool IsOpen
        {
            get => _isOpen;
            set
            {
                if (_isOpen == value) return;
                _isOpen = value;
                Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                if (!value) Closed?.Invoke(this, new RoutedEventArgs());
            }
        }

        public event RoutedEventHandler Closed;
    }

    public enum JwMessageBoxButton { Ok, CancelOk }

    public static class JwMessageBox
    {
        public static MessageBoxResult Show(string text, string caption, JwMessageBoxButton buttons) =>
            MessageBox.Show(text, caption, buttons == JwMessageBoxButton.CancelOk ? MessageBoxButton.OKCancel : MessageBoxButton.OK);
    }
}
