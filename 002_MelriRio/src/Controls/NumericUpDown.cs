using System;
using System.Windows;
using System.Windows.Controls;

namespace MelriRio.Controls
{
    /// <summary>
    /// A whole number between Minimum and Maximum, typed or stepped with the arrow buttons.
    /// </summary>
    public class NumericUpDown : UserControl
    {
        private readonly TextBox box = new TextBox { VerticalContentAlignment = VerticalAlignment.Center };
        private int value;

        public NumericUpDown()
        {
            Minimum = 0;
            Maximum = 100;
            Button up = new Button { Content = "▲", FontSize = 7, Padding = new Thickness(2, 0, 2, 0) };
            Button down = new Button { Content = "▼", FontSize = 7, Padding = new Thickness(2, 0, 2, 0) };
            up.Click += (s, e) => Value = value + 1;
            down.Click += (s, e) => Value = value - 1;
            box.LostFocus += (s, e) => Commit();
            box.KeyDown += (s, e) =>
            {
                if (e.Key == System.Windows.Input.Key.Enter)
                {
                    Commit();
                }
            };
            Grid arrows = new Grid();
            arrows.RowDefinitions.Add(new RowDefinition());
            arrows.RowDefinitions.Add(new RowDefinition());
            Grid.SetRow(down, 1);
            arrows.Children.Add(up);
            arrows.Children.Add(down);
            DockPanel dock = new DockPanel();
            DockPanel.SetDock(arrows, Dock.Right);
            dock.Children.Add(arrows);
            dock.Children.Add(box);
            Content = dock;
            box.Text = "0";
        }

        public int Minimum { get; set; }

        public int Maximum { get; set; }

        public int Value
        {
            get { return value; }
            set
            {
                this.value = Math.Max(Minimum, Math.Min(Maximum, value));
                box.Text = this.value.ToString();
            }
        }

        private void Commit()
        {
            int typed;
            Value = int.TryParse(box.Text.Trim(), out typed) ? typed : value;
        }
    }
}
