using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace MelriRio.Controls
{
    /// <summary>
    /// A drop-down list of check boxes. Items show their Text property (else themselves) and are
    /// known by their Value property (else themselves); SelectedList holds the values checked, and
    /// the box shows their texts.
    /// </summary>
    public class ComCheckBox : ComboBox
    {
        private List<object> selectedList = new List<object>();

        public ComCheckBox()
        {
            IsEditable = true;
            IsReadOnly = true;
        }

        public List<object> SelectedList
        {
            get { return selectedList; }
            set
            {
                selectedList = value ?? new List<object>();
                Items.Refresh();
                ShowText();
            }
        }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            ShowText();
        }

        /// <summary>
        /// Picking a row only toggles its check box; the box keeps showing the checked texts.
        /// </summary>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (SelectedIndex >= 0)
            {
                SelectedIndex = -1;
                ShowText();
            }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new ComboBoxItem();
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            object value = Member(item, "Value");
            CheckBox box = new CheckBox { Content = Member(item, "Text"), IsChecked = selectedList.Contains(value) };
            box.Checked += (s, e) =>
            {
                if (!selectedList.Contains(value))
                {
                    selectedList.Add(value);
                }
                ShowText();
            };
            box.Unchecked += (s, e) =>
            {
                selectedList.Remove(value);
                ShowText();
            };
            ((ComboBoxItem)element).Content = box;
        }

        private void ShowText()
        {
            List<string> texts = new List<string>();
            if (ItemsSource != null)
            {
                foreach (object item in ItemsSource)
                {
                    if (selectedList.Contains(Member(item, "Value")))
                    {
                        texts.Add(System.Convert.ToString(Member(item, "Text")));
                    }
                }
            }
            Text = string.Join(",", texts);
        }

        private static object Member(object item, string name)
        {
            PropertyInfo p = item == null ? null : item.GetType().GetProperty(name);
            return p != null ? p.GetValue(item, null) : item;
        }
    }
}
