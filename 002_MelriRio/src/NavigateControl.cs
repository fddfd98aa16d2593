using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace MelriRio
{
    /// <summary>
    /// The place the user is at: account, plan and group names with their uuids.
    /// </summary>
    public class NavigateModel : INotifyPropertyChanged
    {
        private string account, plan, group;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Account
        {
            get { return account; }
            set { account = value; Changed("Account"); }
        }

        public string Accountuuid { get; set; }

        public string Plan
        {
            get { return plan; }
            set { plan = value; Changed("Plan"); }
        }

        public string Planuuid { get; set; }

        public string Group
        {
            get { return group; }
            set { group = value; Changed("Group"); }
        }

        public string Groupuuid { get; set; }

        private void Changed(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }

    /// <summary>
    /// The uuid of the level clicked in a NavigateControl.
    /// </summary>
    public class NavigateEventArgs : System.EventArgs
    {
        public string Uuid { get; set; }
    }

    public delegate void NavigateClickHandler(object tag, NavigateEventArgs args);

    /// <summary>
    /// A breadcrumb "account > plan > group" of Model; clicking the account or the plan calls
    /// AccountClickEvent or PlanClickEvent with its uuid.
    /// </summary>
    public class NavigateControl : UserControl
    {
        public NavigateControl()
        {
            Model = new NavigateModel();
            StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal, DataContext = Model };
            Button account = Link("Account");
            account.Click += (s, e) => Raise(AccountClickEvent, Model.Accountuuid);
            Button plan = Link("Plan");
            plan.Click += (s, e) => Raise(PlanClickEvent, Model.Planuuid);
            TextBlock group = new TextBlock { VerticalAlignment = VerticalAlignment.Center };
            group.SetBinding(TextBlock.TextProperty, "Group");
            panel.Children.Add(account);
            panel.Children.Add(new TextBlock { Text = " > ", VerticalAlignment = VerticalAlignment.Center });
            panel.Children.Add(plan);
            panel.Children.Add(new TextBlock { Text = " > ", VerticalAlignment = VerticalAlignment.Center });
            panel.Children.Add(group);
            Content = panel;
        }

        public NavigateModel Model { get; private set; }

        public NavigateClickHandler AccountClickEvent { get; set; }

        public NavigateClickHandler PlanClickEvent { get; set; }

        private static Button Link(string path)
        {
            Button b = new Button
            {
                BorderThickness = new Thickness(0),
                Background = System.Windows.Media.Brushes.Transparent,
                Cursor = System.Windows.Input.Cursors.Hand,
                Padding = new Thickness(0)
            };
            b.SetBinding(ContentControl.ContentProperty, new Binding(path));
            return b;
        }

        private void Raise(NavigateClickHandler handler, string uuid)
        {
            if (handler != null && !string.IsNullOrEmpty(uuid))
            {
                handler(this, new NavigateEventArgs { Uuid = uuid });
            }
        }
    }
}
