/*
 * Edits three navigation groups, each a title box plus a panel of link rows that ends in an add
 * button, and converts them to and from a list of FW_Guides. On the first load, the JSON in
 * Fw.Content is parsed and the first three guides fill the three panels. GetFwModel later reads
 * the panels back into three guides. For each panel, the add and delete handlers keep the add
 * button as the last child, renumber the row titles, and hide the button once the panel holds ten
 * rows. Fw must be assigned before the control loads, because its content is read only once.
 */
using Pro.API.QH360.Model;
using Pro.Common;
using MelriRio.Component;
using Pro.Model.QH360;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Pro.ProQH360.Editor.Controls
{
    /// <summary>
    /// FengWuNavigate.xaml 的交互逻辑
    /// </summary>
    public partial class FengWuNavigate : UserControl
    {
        /// <summary>
        /// Source of the JSON read by LoadData; only its Content is used here, and only on the
        /// first Loaded event.
        /// </summary>
        public VFengWu Fw = new VFengWu();
        /// <summary>
        /// Guides parsed from Fw.Content; GetFwModel builds its result from the panels, not from
        /// this list.
        /// </summary>
        private List<FW_Guides> _guides;
        /// <summary>
        /// Set after the first LoadData so that later Loaded events do not rebuild the panels and
        /// drop the user's edits; WPF raises Loaded again whenever the control re-enters the visual
        /// tree.
        /// </summary>
        private bool loaded;
        /// <summary>
        /// Wires the handlers after InitializeComponent, which creates the named buttons and panels
        /// they use.
        /// </summary>
        public FengWuNavigate()
        {
            InitializeComponent();
            Loaded += FengWuNavigate_Loaded;
            Button_Add1.Click += Button_Add1_Click;
            Button_Add2.Click += Button_Add2_Click;
            Button_Add3.Click += Button_Add3_Click;
        }
        /// <summary>
        /// Adds an empty row to the first panel; panels two and three repeat these steps with their
        /// own controls.
        /// </summary>
        void Button_Add1_Click(object sender, RoutedEventArgs e)
        {
            var item = new NaviagetItem();
            item.DeleteEvent += item1_DeleteEvent;
            // count includes the add button, so it equals the new row's one-based number: with
            // three rows plus the button, count is 4 and the row is titled 子链4.
            var count = this.StackPanel_Items1.Children.Count; item.Title = "子链" + count;
            // Inserting at count - 1 places the row just before the add button, which keeps the
            // button last.
            this.StackPanel_Items1.Children.Insert(count - 1, item);
            // When count is 10, the panel now holds ten rows plus the button, so the button is
            // hidden to block further adds.
            if (count == 10) { Button_Add1.Visibility = System.Windows.Visibility.Collapsed; }
        }

        /// <summary>
        /// Removes the sender row from the first panel, then retitles the remaining rows by
        /// position.
        /// </summary>
        void item1_DeleteEvent(object sender, RoutedEventArgs e)
        {
            var item = sender as NaviagetItem;
            if (StackPanel_Items1.Children.Contains(item))
            {
                StackPanel_Items1.Children.Remove(item);
            }
            // count is taken after the removal and still includes the add button, which is why the
            // loop below stops at count - 1.
            var count = StackPanel_Items1.Children.Count;
            // Example: five rows plus the button, and the second row is deleted; count is 5, so
            // indexes 0 to 3 are retitled 子链1 to 子链4.
            for (int i = 0; i < count - 1; i++)
            {
                var t = StackPanel_Items1.Children[i] as NaviagetItem; t.Title = "子链" + (i + 1);
            }
            // After a removal the panel has room again, so the add button is shown.
            if (count <= 10)
            {
                Button_Add1.Visibility = System.Windows.Visibility.Visible;
            }
        }
        /// <summary>
        /// Same steps as Button_Add1_Click, for the second panel and its own delete handler.
        /// </summary>
        void Button_Add2_Click(object sender, RoutedEventArgs e)
        {
            var item = new NaviagetItem();
            item.DeleteEvent += item2_DeleteEvent;
            var count = this.StackPanel_Items2.Children.Count; item.Title = "子链" + count;
            this.StackPanel_Items2.Children.Insert(count - 1, item);
            if (count == 10) { Button_Add2.Visibility = System.Windows.Visibility.Collapsed; }
        }

        /// <summary>
        /// Same steps as item1_DeleteEvent, for the second panel.
        /// </summary>
        void item2_DeleteEvent(object sender, RoutedEventArgs e)
        {
            var item = sender as NaviagetItem;
            if (StackPanel_Items2.Children.Contains(item))
            {
                StackPanel_Items2.Children.Remove(item);
            } var count = StackPanel_Items2.Children.Count;
            for (int i = 0; i < count - 1; i++)
            {
                var t = StackPanel_Items2.Children[i] as NaviagetItem; t.Title = "子链" + (i + 1);
            }
            if (count <= 10)
            {
                Button_Add2.Visibility = System.Windows.Visibility.Visible;
            }
        }
        /// <summary>
        /// Same steps as Button_Add1_Click, for the third panel.
        /// </summary>
        void Button_Add3_Click(object sender, RoutedEventArgs e)
        {
            var item = new NaviagetItem();
            item.DeleteEvent += item3_DeleteEvent;
            var count = this.StackPanel_Items3.Children.Count; item.Title = "子链" + count;
            this.StackPanel_Items3.Children.Insert(count - 1, item);
            if (count == 10) { Button_Add3.Visibility = System.Windows.Visibility.Collapsed; }
        }

        /// <summary>
        /// Same steps as item1_DeleteEvent, for the third panel.
        /// </summary>
        void item3_DeleteEvent(object sender, RoutedEventArgs e)
        {
            var item = sender as NaviagetItem;
            if (StackPanel_Items3.Children.Contains(item))
            {
                StackPanel_Items3.Children.Remove(item);
            } var count = StackPanel_Items3.Children.Count;
            for (int i = 0; i < count - 1; i++)
            {
                var t = StackPanel_Items3.Children[i] as NaviagetItem; t.Title = "子链" + (i + 1);
            }
            if (count <= 10)
            {
                Button_Add3.Visibility = System.Windows.Visibility.Visible;
            }
        }
        void FengWuNavigate_Loaded(object sender, RoutedEventArgs e)
        {
            if (!loaded)
            {
                LoadData(); loaded = true;
            }
        }
        /// <summary>
        /// Fills the panels from Fw.Content by guide index. Guides beyond the third are ignored,
        /// and a panel with no matching guide keeps the rows it already has.
        /// </summary>
        private void LoadData()
        {
            if (!string.IsNullOrEmpty(Fw.Content))
            {
                _guides = MyJson.Deserialize<List<FW_Guides>>(Fw.Content);
                // A null or empty list leaves every panel as it was.
                if (_guides == null || _guides.Count == 0)
                { return; }
                for (int i = 0; i < _guides.Count; i++)
                {
                    var g = _guides[i];
                    if (i == 0)
                    {
                        ItemName1.Text = g.title;
                        Button btn = null;
                        int j = 0;
                        // Removes the existing rows and the add button, keeping a reference to the
                        // button so it can be added back at the end. j stays 0 because each
                        // removal shifts the next child into that index.
                        while (j < this.StackPanel_Items1.Children.Count)
                        {
                            if (this.StackPanel_Items1.Children[j] is NaviagetItem)
                            { StackPanel_Items1.Children.RemoveAt(j); }
                            else if (this.StackPanel_Items1.Children[j] is Button)
                            {
                                btn = this.StackPanel_Items1.Children[j] as Button;
                                StackPanel_Items1.Children.RemoveAt(j);
                            }
                        }
                        // Each link becomes a row titled by its one-based position and hooked to
                        // the first panel's delete handler, so later deletions renumber this
                        // panel.
                        for (int k = 0; k < g.links.Count; k++)
                        {
                            var item = new NaviagetItem();
                            item.DeleteEvent += item1_DeleteEvent;
                            item.Text = g.links[k].text;
                            item.URL = g.links[k].url;
                            // The first three rows (k from 0 to 2) cannot be deleted; rows from
                            // the fourth on can.
                            if (k > 2) { item.CanDelete = true; } else { item.CanDelete = false; }
                            item.Title = "子链" + (k + 1);
                            StackPanel_Items1.Children.Add(item);
                        }
                        // The button is not back in the panel yet, so a count of 10 means ten
                        // rows, and the button is hidden to match the limit in Button_Add1_Click.
                        if (StackPanel_Items1.Children.Count == 10) { btn.Visibility = System.Windows.Visibility.Collapsed; }
                        // Adding the button last restores the layout that the add handler's
                        // Insert(count - 1) relies on.
                        StackPanel_Items1.Children.Add(btn);
                    }
                    // The second guide fills the second panel by the same steps.
                    if (i == 1)
                    {
                        ItemName2.Text = g.title;
                        Button btn = null;
                        int j = 0;
                        while (j < this.StackPanel_Items2.Children.Count)
                        {
                            if (this.StackPanel_Items2.Children[j] is NaviagetItem)
                            { StackPanel_Items2.Children.RemoveAt(j); }
                            else if (this.StackPanel_Items2.Children[j] is Button)
                            {
                                btn = this.StackPanel_Items2.Children[j] as Button;
                                StackPanel_Items2.Children.RemoveAt(j);
                            }
                        }
                        for (int k = 0; k < g.links.Count; k++)
                        {
                            var item = new NaviagetItem();
                            item.DeleteEvent += item2_DeleteEvent;
                            item.Text = g.links[k].text;
                            item.URL = g.links[k].url;
                            if (k > 2) { item.CanDelete = true; } else { item.CanDelete = false; }
                            item.Title = "子链" + (k + 1);
                            StackPanel_Items2.Children.Add(item);
                        }
                        if (StackPanel_Items2.Children.Count == 10) { btn.Visibility = System.Windows.Visibility.Collapsed; }
                        StackPanel_Items2.Children.Add(btn);
                    }
                    // The third guide fills the third panel by the same steps.
                    if (i == 2)
                    {
                        ItemName3.Text = g.title;
                        Button btn = null;
                        int j = 0;
                        while (j < this.StackPanel_Items3.Children.Count)
                        {
                            if (this.StackPanel_Items3.Children[j] is NaviagetItem)
                            { StackPanel_Items3.Children.RemoveAt(j); }
                            else if (this.StackPanel_Items3.Children[j] is Button)
                            {
                                btn = this.StackPanel_Items3.Children[j] as Button;
                                StackPanel_Items3.Children.RemoveAt(j);
                            }
                        }
                        for (int k = 0; k < g.links.Count; k++)
                        {
                            var item = new NaviagetItem();
                            item.DeleteEvent += item3_DeleteEvent;
                            item.Text = g.links[k].text;
                            item.URL = g.links[k].url;
                            if (k > 2) { item.CanDelete = true; } else { item.CanDelete = false; }
                            item.Title = "子链" + (k + 1);
                            StackPanel_Items3.Children.Add(item);
                        }
                        if (StackPanel_Items3.Children.Count == 10) { btn.Visibility = System.Windows.Visibility.Collapsed; }
                        StackPanel_Items3.Children.Add(btn);
                    }
                }
            }
        }
        /// <summary>
        /// Always returns three guides, one per panel in order, each with its trimmed title,
        /// however many guides were loaded.
        /// </summary>
        public List<Pro.API.QH360.Model.FW_Guides> GetFwModel()
        {
            List<Pro.API.QH360.Model.FW_Guides> fg = new List<API.QH360.Model.FW_Guides>();
            var v = new Pro.API.QH360.Model.FW_Guides();
            v.title = ItemName1.Text.Trim();
            v.links = new List<API.QH360.Model.FW_Links>();
            foreach (var c in this.StackPanel_Items1.Children)
            {
                var item = c as NaviagetItem;
                // The add button is also a child of the panel; the as cast gives null for it, so
                // it is skipped.
                if (item != null)
                {
                    // A row missing either its text or its URL is left out, so empty new rows are
                    // dropped without notice.
                    if (!string.IsNullOrEmpty(item.Text) && !string.IsNullOrEmpty(item.URL))
                    {
                        v.links.Add(new API.QH360.Model.FW_Links() { text = item.Text, url = item.URL });
                    }
                }
            }
            // The guide is added even when it has no links, so the result keeps one entry per
            // panel.
            fg.Add(v);
            v = new Pro.API.QH360.Model.FW_Guides();
            v.title = ItemName2.Text.Trim();
            v.links = new List<API.QH360.Model.FW_Links>();
            foreach (var c in this.StackPanel_Items2.Children)
            {
                var item = c as NaviagetItem;
                if (item != null)
                {
                    if (!string.IsNullOrEmpty(item.Text) && !string.IsNullOrEmpty(item.URL))
                    {
                        v.links.Add(new API.QH360.Model.FW_Links() { text = item.Text, url = item.URL });
                    }
                }
            }
            fg.Add(v);
            v = new Pro.API.QH360.Model.FW_Guides();
            v.title = ItemName3.Text.Trim();
            v.links = new List<API.QH360.Model.FW_Links>();
            foreach (var c in this.StackPanel_Items3.Children)
            {
                var item = c as NaviagetItem;
                if (item != null)
                {
                    if (!string.IsNullOrEmpty(item.Text) && !string.IsNullOrEmpty(item.URL))
                    {
                        v.links.Add(new API.QH360.Model.FW_Links() { text = item.Text, url = item.URL });
                    }
                }
            }
            fg.Add(v);
            return fg;
        }

    }
}
