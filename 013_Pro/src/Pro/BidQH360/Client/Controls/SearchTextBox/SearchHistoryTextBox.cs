/*
 * A text box that runs a search callback after typing pauses and keeps a per-key search history
 * shown in a popup list. Each text change restarts an 800 ms timer, unless an IME composition is
 * in progress. When the timer fires, the callback gets the current text, the text is appended to
 * the history stored under AUnique, and the returned list becomes ItemsSource. OnApplyTemplate
 * finds the template parts and wires the events. It hands the list view an OperParam whose
 * callbacks let the list set the items and text and close the toggle. SetSearchInfo registers the
 * callback and reloads the history.
 */
using Pro.BidQH360.Client.BidKeyword;
using Pro.BidQH360.Client.Common;
using Pro.Bidding.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using BidQH360ClientLog = Pro.BidQH360.Client.Common.BidQH360ClientLog;
using System.Windows.Threading;

namespace Pro.BidQH360.Client.Controls.SearchTextBox
{
    public class SearchHistoryTextBox : TextBox
    {
        

        /// <summary>
        /// 是否按整词匹配（页面按它决定搜索方式）。
        /// </summary>
        public static readonly DependencyProperty IsExactProperty = DependencyProperty.Register("IsExact", typeof(bool), typeof(SearchHistoryTextBox));

        /// <summary>
        /// Not read or acted on by this control; it only stores the value for the page.
        /// </summary>
        public bool IsExact
        {
            get { return (bool)GetValue(IsExactProperty); }
            set { SetValue(IsExactProperty, value); }
        }

        public static readonly DependencyProperty HasItemsProperty = DependencyProperty.Register("HasItems", typeof(bool), typeof(SearchHistoryTextBox));


        /// <summary>
        /// Kept in step by the ItemsSource setter, so a template can hide the popup when there is
        /// no history.
        /// </summary>
        public bool HasItems
        {
            get { return (bool)GetValue(HasItemsProperty); }
            set { SetValue(HasItemsProperty, value); }
        }
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(object), typeof(SearchHistoryTextBox));
        public object ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            // This logic runs only when ItemsSource is assigned through this property in code; a
            // WPF binding writes the dependency property directly and skips it.
            set
            {
                if (value != null)
                {
                    // HasItems is true only for a non-empty ICollection; a plain IEnumerable with
                    // entries still gives false.
                    if (value is ICollection && ((ICollection)value).Count > 0)
                        HasItems = true;
                    else
                        HasItems = false;
                }
                else
                    HasItems = false;
                SetValue(ItemsSourceProperty, value);
                // The list view is null until OnApplyTemplate has found it, so early assignments
                // only reach the dependency property.
                if (ListView_Search != null)
                    ListView_Search.ItemsSource = value;
            }
        }

        public static readonly DependencyProperty AUniqueProperty = DependencyProperty.Register("AUnique", typeof(string), typeof(SearchHistoryTextBox));
        public string AUnique
        {
            get { return (string)GetValue(AUniqueProperty); }
            set { SetValue(AUniqueProperty, value); }
        }
        public static readonly DependencyProperty DeviationProperty = DependencyProperty.Register("Deviation", typeof(double), typeof(SearchHistoryTextBox));
        /// <summary>
        /// Extra width added to the popup beyond the box's width, e.g. ActualWidth 200 and
        /// Deviation 20 give a 220-wide popup.
        /// </summary>
        public double Deviation
        {
            get { return (double)GetValue(DeviationProperty); }
            set { SetValue(DeviationProperty, value); }
        }

        private System.Action<string> searchAction;

        /// <summary>
        /// The timer must exist before Search is called, because Search uses it without a null
        /// check.
        /// </summary>
        public SearchHistoryTextBox()
        {
            iscomposition = false;
            tick = new DispatcherTimer();
            tick.Interval = new TimeSpan(0, 0, 0, 0, 800);
            tick.Tick += tick_Elapsed;
        }
        /// <summary>
        /// Fires once per pause in typing, since the finally block stops the timer.
        /// </summary>
        private void tick_Elapsed(object sender, EventArgs e)
        {
            // Focus is captured before disabling, because disabling the control drops its focus.
            bool focuse = this.IsFocused;
            try
            {
                string text = string.Empty;
                this.IsEnabled = false;
                InvokeHelper.InvokeOnCheck(SetMainManager.MainForm, () =>
                {
                    text = this.Text;
                    this.searchAction?.Invoke(text);
                }, string.Empty, 0);
                // An empty text still reaches the callback but is never added to history; the
                // finally block still re-enables the control.
                if (string.IsNullOrEmpty(text))
                    return;
                // The history store returns the updated list for this key, and that list replaces
                // the items shown.
                var list = AppSystemCofig.AppendHistorySearch(this.AUnique, text);
                InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                {
                    this.ItemsSource = list;
                }, string.Empty, 0);

            }
            catch (Exception exx)
            {
                BidQH360ClientLog.Controls.Print.Error("检索关键词错误", exx);
            }
            finally
            {
                this.IsEnabled = true;
                if(focuse)
                   this.Focus();
                tick.Stop();
            }
            
        }
      

        /// <summary>
        /// Clearing the text raises TextChanged, which schedules a search with an empty string.
        /// </summary>
        private void ButtonDeleteText_Click(object sender, RoutedEventArgs e)
        {
            Text = string.Empty;
           
        }

        /// <summary>
        /// Asks the history store to delete under this control's key and shows whatever list it
        /// returns.
        /// </summary>
        private void ButtonDeleteItem_Click(object sender, RoutedEventArgs e)
        {
            var list = AppSystemCofig.DelHistorySearch(this.AUnique);
            ItemsSource = list;
        }
        /// <summary>
        /// True between IME composition start and its end, so partial input such as pinyin does not
        /// trigger searches.
        /// </summary>
        bool iscomposition = false;
        private void SearchHistoryTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // While a composition is open, the text is not final, so no search is scheduled.
            if (iscomposition)
                return;
            
            Search();
        }

      

        /// <summary>
        /// An empty composition text means the IME has ended without committing, so normal
        /// searching resumes.
        /// </summary>
        private void SearchHistoryTextBox_PreviewTextInputUpdate(object sender, TextCompositionEventArgs e)
        {
            try
            {

                var compositionText = e.TextComposition.CompositionText;
                if (compositionText.Length == 0)
                {
                    iscomposition = false;
                }

            }
            catch (Exception exx)
            {
                BidQH360ClientLog.Controls.Print.Error("输入法关闭失败", exx);
            }
        }

        /// <summary>
        /// Committed text ends any composition; the TextChanged that follows then schedules a
        /// search.
        /// </summary>
        private void SearchHistoryTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            iscomposition = false;
            
        }

        private void SearchHistoryTextBox_PreviewTextInputStart(object sender, TextCompositionEventArgs e)
        {
           
            iscomposition = true;
            
        }

     
        SearchTextBoxListView ListView_Search;
        OperParam operParam;
        ToggleButton ToggleButton_Search;
        Button Button_Delete;
        Button Button_DeleteText;
        Popup Popup_Search;
        /// <summary>
        /// Handlers are attached only when all five named parts exist; if any is missing, typing
        /// never triggers a search.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            ListView_Search = this.Template.FindName("SearchTextBoxListView_UserControl", this) as SearchTextBoxListView;
            ToggleButton_Search = this.Template.FindName("ToggleButton_SearchHistoryTextBox", this) as ToggleButton;
            Button_Delete = this.Template.FindName("Button_SearchHistoryTextBox", this) as Button;
            Button_DeleteText = this.Template.FindName("ButtonDeleteText_SearchHistoryTextBox", this) as Button;
            Popup_Search = this.Template.FindName("Popup_SearchHistoryTextBox", this) as Popup;
            if (ListView_Search != null &&
                ToggleButton_Search != null &&
                Button_Delete != null &&
                Button_DeleteText != null &&
                Popup_Search != null)
            {
                this.Button_Delete.Click += ButtonDeleteItem_Click;
                this.Button_DeleteText.Click += ButtonDeleteText_Click;
                this.TextChanged += SearchHistoryTextBox_TextChanged;
                this.PreviewTextInput += SearchHistoryTextBox_PreviewTextInput;
                TextCompositionManager.AddPreviewTextInputStartHandler(this, SearchHistoryTextBox_PreviewTextInputStart);
                TextCompositionManager.AddPreviewTextInputUpdateHandler(this, SearchHistoryTextBox_PreviewTextInputUpdate);

                // SizeChanged is hooked only if Deviation is non-zero at template time, so a later
                // change from zero has no effect on width.
                if (Deviation != 0)
                {
                    this.Popup_Search.Width = this.ActualWidth + this.Deviation;
                    this.SizeChanged += SearchHistoryTextBox_SizeChanged;
                }

                // SetText writes Text, which raises TextChanged, so picking a history entry also
                // schedules a search.
                ListView_Search.Init(operParam = new OperParam
                {
                    AUnique = this.AUnique,
                    SetItems = (items) =>
                    {
                        ItemsSource = items;
                    },
                    SetText = (text) =>
                    {
                        Text = text;
                    },
                    Check = (ischecked) =>
                    {
                        ToggleButton_Search.IsChecked = ischecked;
                    }
                });

                // Loads the stored history for AUnique as soon as the template is ready.
                GetSearchInfo();
            }


        }

        private void SearchHistoryTextBox_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (Popup_Search == null || Deviation == 0) return;
            this.Popup_Search.Width = this.ActualWidth + this.Deviation;
        }
        DispatcherTimer tick;
        /// <summary>
        /// Stopping and restarting resets the 800 ms wait, so only the last change in a quick burst
        /// reaches the timer handler.
        /// </summary>
        public void Search()
        {
            try
            {
                if (tick.IsEnabled)
                    tick.Stop();
                tick.Start();
            }
            catch (Exception exx)
            {
                BidQH360ClientLog.Controls.Print.Error("开始检索关键词", exx);
            }
        }

       
        /// <summary>
        /// AUnique is read on the UI thread and copied into operParam, so the list view deletes
        /// under the same key.
        /// </summary>
        private void GetSearchInfo()
        {
            var aunique = string.Empty;
            InvokeHelper.InvokeOnCheck(SetMainManager.MainForm, () =>
            {
                aunique = this.AUnique;
                if (operParam != null)
                    operParam.AUnique = aunique;
            },string.Empty,0);
            var hisList = AppSystemCofig.GetHistorySearch(aunique);
            InvokeHelper.InvokeOnCheck(SetMainManager.MainForm, () =>
            {
                this.ItemsSource = hisList;
            }, string.Empty, 0);

        }

        /// <summary>
        /// Replaces any earlier callback and reloads history, because AUnique may have been set
        /// after the template applied.
        /// </summary>
        public void SetSearchInfo(Action<string> sAction)
        {
            this.searchAction = (sAction);
            GetSearchInfo();
        }
    }
}
