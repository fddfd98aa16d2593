/*
 * A keyword entry box that splits its text on ASCII and full-width commas into distinct keywords.
 * It rebuilds that set on every text change, shows the count and turns it red past ten. At ten or
 * more keywords it filters keystrokes so the list cannot grow further, and Enter inserts a comma.
 * Search logs a click and raises SearchEvent with the keywords, while focus toggles a highlight
 * border.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Pro.Analytics;

namespace Pro.ProIdeaSearch.Control
{
    /// <summary>
    /// KeywordView.xaml 的交互逻辑
    /// </summary>
    public partial class KeywordView : UserControl
    {
        int keyword_Max = 10;
        public event EventHandler SearcEvent;
        /// <summary>
        /// Keys are the distinct non-empty keywords and values the index of their first occurrence
        /// in the split text; TextChanged rebuilds it and the key filter and search read it.
        /// </summary>
        Dictionary<string, int> listDict = new Dictionary<string, int>();

        public KeywordView()
        {
            InitializeComponent();
            Button_Search.Click += new RoutedEventHandler(Button_Search_Click);
            Loaded += new RoutedEventHandler(KeywordView_Loaded);
            Box_Keyword.TextChanged += new TextChangedEventHandler(Box_Keyword_TextChanged);
            Box_Keyword.PreviewKeyDown += new KeyEventHandler(Box_Keyword_PreviewKeyDown);
            Button_Clear.Click += new RoutedEventHandler(Button_Clear_Click);
            Box_Keyword.GotFocus += new RoutedEventHandler(Box_Keyword_GotFocus);
            Box_Keyword.LostFocus += new RoutedEventHandler(Box_Keyword_LostFocus);
        }

        public void SetCanSearch(bool b)
        {
            Button_Search.IsEnabled = b;
        }

        private void Box_Keyword_LostFocus(object sender, RoutedEventArgs e)
        {
            Border_Effect.Visibility = Visibility.Hidden;
        }

        private void Box_Keyword_GotFocus(object sender, RoutedEventArgs e)
        {
            Border_Effect.Visibility = Visibility.Visible;
        }

        private void Button_Clear_Click(object sender, RoutedEventArgs e)
        {
            Box_Keyword.Clear();
        }



        private void Box_Keyword_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Above ten keywords only deletion, arrow keys or typing over a selection get through,
            // so the user can shrink the list but not extend it.
            if (listDict.Count > 10)
            {
                if (e.Key != Key.Back && e.Key != Key.Delete && e.Key != Key.Left && e.Key != Key.Right && e.Key != Key.Up && e.Key != Key.Down && Box_Keyword.SelectedText.Length <= 0)
                {
                    e.Handled = true;
                    return;
                }
            }
            else if (listDict.Count == 10)
            {
                // At exactly ten, Enter and the comma key are swallowed so no new separator can
                // start an eleventh keyword.
                if (e.Key == Key.Return || e.Key == Key.OemComma)
                {
                    e.Handled = true;
                    return;
                }
            }

            // Enter always appends the separator at the end of the text, not at the caret, then
            // moves the caret there.
            if (e.Key == Key.Return)
            {
                Box_Keyword.AppendText(",");
                Box_Keyword.SelectionStart = Box_Keyword.Text.Length;
                e.Handled = true;
            }
        }

        #region Public Event
        public event EventHandler SearchEvent;
        #endregion

        #region Private Method
        private void Box_Keyword_TextChanged(object sender, EventArgs e)
        {
            listDict.Clear();
            // For "a,b，a,,c" the split gives a, b, a, empty, c, so the dictionary becomes a→0,
            // b→1, c→4 and the count is 3.
            string[] list = Box_Keyword.Text.Split(new char[] { ',', '，' });
            for (int i = 0; i < list.Length; i++)
            {
                if (!string.IsNullOrEmpty(list[i]) && !listDict.Keys.Contains(list[i]))
                {
                    listDict.Add(list[i], i);
                }
            }
            if (listDict.Count > 10)
            {
                Label_Count.Foreground = Brushes.Red;
            }
            else
            {
                Label_Count.Foreground = Brushes.Black;
            }
            Label_Count.Content = listDict.Count.ToString();
        }

        void KeywordView_Loaded(object sender, RoutedEventArgs e)
        {
            Label_Max.Content = keyword_Max;
        }

        void Button_Search_Click(object sender, RoutedEventArgs e)
        {
            TrackingManager.Click2(TrackingModuleCode.创意拓展, 2, "拓展创意");

            if (SearchEvent != null)
            {
                // Handlers receive the keyword list as the sender, so they must cast it to
                // List<string>.
                SearchEvent(listDict.Keys.ToList(), new EventArgs());
            }
        }

        private List<string> GetKeywords()
        {
            return new List<string>();
        }
        #endregion
    }
}
