using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Pro.Bll;
using Pro.Model;

namespace Pro.ProShenma.Editor.Edit.View
{
    /// <summary>
    /// The editor below a grid: shows the fields of the first selected row in text boxes and,
    /// on save, writes the fields the user changed to every selected row (through the grid's
    /// BLL editor, which marks the rows changed for the next upload).
    /// </summary>
    public abstract class GridEditorBase<TView> : UserControl where TView : class
    {
        private readonly List<Tuple<PropertyInfo, TextBox>> fields = new List<Tuple<PropertyInfo, TextBox>>();
        private readonly List<Button> editButtons = new List<Button>();
        private readonly WrapPanel panel = new WrapPanel { Margin = new Thickness(4) };
        private readonly Button saveButton;

        protected GridEditorBase(params string[] names)
        {
            foreach (string spec in names)
            {
                string[] parts = spec.Split('|');
                PropertyInfo prop = typeof(TView).GetProperty(parts[0]);
                if (prop == null || !prop.CanWrite || !IsEditable(prop.PropertyType)) continue;
                StackPanel cell = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 2, 12, 2) };
                cell.Children.Add(new TextBlock { Text = (parts.Length > 1 ? parts[1] : parts[0]) + "：", VerticalAlignment = VerticalAlignment.Center });
                TextBox box = new TextBox { Width = prop.PropertyType == typeof(string) ? 220 : 80, IsEnabled = false };
                cell.Children.Add(box);
                panel.Children.Add(cell);
                fields.Add(Tuple.Create(prop, box));
            }
            saveButton = new Button { Content = "保存", Width = 70, Margin = new Thickness(0, 2, 0, 2), IsEnabled = false };
            saveButton.Click += (s, e) => SaveData();
            panel.Children.Add(saveButton);
            Content = panel;
        }

        /// <summary>The uuids of the selected rows.</summary>
        public string[] Uuids { get; private set; }

        /// <summary>The row shown (the first selected one).</summary>
        public TView Model { get; private set; }

        protected static DBKey Key
        {
            get { return ShenmaGlobal.CurrentDBKey; }
        }

        /// <summary>Reads a row again from the database.</summary>
        protected abstract TView Reload(string uuid);

        /// <summary>Writes the changed columns of model to the selected rows.</summary>
        protected abstract void Save(TView model, SelectedData data, string[] changedColumns, AsyncCallback done);

        /// <summary>Refreshes the grid after a save.</summary>
        protected abstract void AfterSave();

        /// <summary>Shows the first selected row; uuids are all the selected rows.</summary>
        public void LoadData(string[] uuids, TView model, object tag = null)
        {
            Uuids = uuids ?? new string[0];
            Model = model;
            Show();
        }

        /// <summary>Empties the editor.</summary>
        public void ClearData()
        {
            Uuids = new string[0];
            Model = null;
            Show();
        }

        /// <summary>Reads the shown row again (after a save, an upload or a download).</summary>
        public virtual void RefreshData()
        {
            if (Uuids == null || Uuids.Length == 0)
            {
                ClearData();
                return;
            }
            Model = Reload(Uuids[0]);
            Show();
        }

        /// <summary>Forgets deleted rows; the editor empties when the shown row is among them.</summary>
        public void SyncDeleteUuid(string[] deleted)
        {
            if (deleted == null || Uuids == null) return;
            Uuids = Uuids.Except(deleted).ToArray();
            if (Uuids.Length == 0) ClearData();
            else if (Model != null && !Uuids.Contains(UuidOf(Model))) RefreshData();
        }

        /// <summary>Saves the changed fields (the columns given are the ones the caller knows).</summary>
        public void SaveData<TColumn>(TColumn[] columns)
        {
            SaveData();
        }

        /// <summary>Saves the fields the user changed to every selected row.</summary>
        public void SaveData()
        {
            if (Model == null || Uuids == null || Uuids.Length == 0) return;
            List<string> changed = new List<string>();
            foreach (Tuple<PropertyInfo, TextBox> field in fields)
            {
                object current = field.Item1.GetValue(Model, null);
                string text = field.Item2.Text ?? "";
                if (string.Equals(Convert.ToString(current), text)) continue;
                object value;
                if (!TryParse(text, field.Item1.PropertyType, out value))
                {
                    MelriRio.MessageDialog.Show("“" + text + "”不是有效的值", "提示信息", MessageBoxButton.OK);
                    field.Item2.Focus();
                    return;
                }
                field.Item1.SetValue(Model, value, null);
                changed.Add(field.Item1.Name);
            }
            if (changed.Count == 0) return;
            Store(changed.ToArray());
        }

        /// <summary>
        /// Adds a button before 保存 for a field edited in a window of its own; it runs while a row
        /// is shown.
        /// </summary>
        protected void AddButton(string text, Action click)
        {
            Button button = new Button { Content = text, Margin = new Thickness(0, 2, 12, 2), Padding = new Thickness(8, 0, 8, 0), IsEnabled = false };
            button.Click += (s, e) => { if (Model != null) click(); };
            panel.Children.Insert(panel.Children.IndexOf(saveButton), button);
            editButtons.Add(button);
        }

        /// <summary>Gives the fields of the shown row the values and saves them to every selected row.</summary>
        protected void SaveFields(string[] names, params object[] values)
        {
            if (Model == null || Uuids == null || Uuids.Length == 0) return;
            for (int i = 0; i < names.Length; i++) typeof(TView).GetProperty(names[i]).SetValue(Model, values[i], null);
            Store(names);
        }

        private void Store(string[] changed)
        {
            SelectedData data = new SelectedData { Uuids = Uuids.ToList() };
            Save(Model, data, changed, ar =>
            {
                MyAsyncCallbackModel state = ar == null ? null : ar.AsyncState as MyAsyncCallbackModel;
                if (state != null && state.State != MyAsyncCallbackModel.StateType.Complete) return;
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    AfterSave();
                    RefreshData();
                }));
            });
        }

        protected void Show()
        {
            foreach (Tuple<PropertyInfo, TextBox> field in fields)
            {
                field.Item2.Text = Model == null ? "" : Convert.ToString(field.Item1.GetValue(Model, null));
                field.Item2.IsEnabled = Model != null;
            }
            saveButton.IsEnabled = Model != null && fields.Count > 0;
            foreach (Button button in editButtons) button.IsEnabled = Model != null;
        }

        private static string UuidOf(TView model)
        {
            PropertyInfo uuid = typeof(TView).GetProperties().FirstOrDefault(p => p.Name.EndsWith("uuid", StringComparison.OrdinalIgnoreCase) && p.PropertyType == typeof(string) && p.Name.StartsWith(typeof(TView).Name.Substring(1), StringComparison.OrdinalIgnoreCase));
            return uuid == null ? null : uuid.GetValue(model, null) as string;
        }

        private static bool IsEditable(Type type)
        {
            return type == typeof(string) || type == typeof(double) || type == typeof(long) || type == typeof(int);
        }

        private static bool TryParse(string text, Type type, out object value)
        {
            value = null;
            if (type == typeof(string)) { value = text; return true; }
            if (type == typeof(double)) { double d; bool ok = double.TryParse(text, out d); value = d; return ok; }
            if (type == typeof(long)) { long l; bool ok = long.TryParse(text, out l); value = l; return ok; }
            if (type == typeof(int)) { int i; bool ok = int.TryParse(text, out i); value = i; return ok; }
            return false;
        }

        protected static TColumn[] Columns<TColumn>(string[] names) where TColumn : struct
        {
            List<TColumn> result = new List<TColumn>();
            foreach (string name in names)
            {
                TColumn c;
                if (Enum.TryParse(name, out c)) result.Add(c);
            }
            return result.ToArray();
        }
    }
}
