using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pro.ProjectInterfaces;

namespace Pro.ProShenma.CommonClass
{
    /// <summary>
    /// The plain dialog the editor's small windows are built on: labelled fields over an OK and
    /// a cancel button. OK runs Accept (which may refuse with a message); ReturnResult tells the
    /// caller whether the dialog was confirmed.
    /// </summary>
    public class FormWindow : FixedWindow
    {
        private readonly StackPanel fields = new StackPanel { Margin = new Thickness(12, 12, 12, 0) };
        private readonly TextBlock error = new TextBlock { Foreground = System.Windows.Media.Brushes.Red, Margin = new Thickness(12, 4, 12, 0), TextWrapping = TextWrapping.Wrap };

        public FormWindow(string title)
        {
            Title = title;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            MinWidth = 360;
            Button ok = new Button { Content = "确定", Width = 75, Margin = new Thickness(0, 0, 8, 0), IsDefault = true };
            Button cancel = new Button { Content = "取消", Width = 75, IsCancel = true };
            ok.Click += (s, e) =>
            {
                string message = Accept();
                if (!string.IsNullOrEmpty(message))
                {
                    error.Text = message;
                    return;
                }
                ReturnResult = true;
                try { DialogResult = true; } catch (InvalidOperationException) { }
                Close();
            };
            cancel.Click += (s, e) =>
            {
                ReturnResult = false;
                Close();
            };
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(12) };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            StackPanel root = new StackPanel();
            root.Children.Add(fields);
            root.Children.Add(error);
            root.Children.Add(buttons);
            Content = root;
        }

        public bool ReturnResult { get; set; }

        /// <summary>Checks and applies the input; the reason it is refused, or null.</summary>
        protected virtual string Accept()
        {
            return null;
        }

        protected T AddField<T>(string label, T control) where T : FrameworkElement
        {
            DockPanel row = new DockPanel { Margin = new Thickness(0, 3, 0, 3) };
            TextBlock caption = new TextBlock { Text = label, Width = 110, VerticalAlignment = VerticalAlignment.Center };
            DockPanel.SetDock(caption, Dock.Left);
            row.Children.Add(caption);
            if (control.Width.Equals(double.NaN)) control.MinWidth = 240;
            row.Children.Add(control);
            fields.Children.Add(row);
            return control;
        }

        protected TextBox AddText(string label, string value = "")
        {
            return AddField(label, new TextBox { Text = value ?? "" });
        }

        protected CheckBox AddCheck(string text, bool value)
        {
            CheckBox box = new CheckBox { Content = text, IsChecked = value, Margin = new Thickness(110, 3, 0, 3) };
            fields.Children.Add(box);
            return box;
        }

        protected void AddNote(string text)
        {
            fields.Children.Add(new TextBlock { Text = text, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 3, 0, 3), MaxWidth = 420 });
        }
    }
}
