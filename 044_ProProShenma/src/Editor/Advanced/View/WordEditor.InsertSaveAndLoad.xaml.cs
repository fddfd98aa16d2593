/*
 * Handles the insert tab's save button, the cancel button and the window's load-time setup for the
 * text and URL editor. On load, InitControl uses MEditType to choose which tabs appear and what
 * the range combo boxes hold, and uses MDataType to choose which copy checkboxes appear; the
 * window title and the header panel's label and count are set after that. Saving an insert copies
 * the insert text box, the chosen range, the position checkboxes and the copy checkbox into a
 * WordEditorHelper typed to the current MDataType. It then opens a MyProgressBar dialog built from
 * MSelectedData's count and that type's work and completion callbacks, and stores that dialog in
 * the shared progressBar field. The load-time visibility choices feed back into saving, because
 * the copy flag is only honoured when chkInsertCopy was made visible.
 */
using MelriRio.Progress.ProgressHandler;
using Pro.Log;
using Pro.Model;
using Pro.Model.Common;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using Pro.ProjectInterfaces;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Pro.ProShenma.Editor.Advanced.View
{
    /// <summary>
    /// WordEditor.xaml 的交互逻辑
    /// </summary>
    public partial class WordEditor : FixedWindow
    {

        /// <summary>
        /// Builds one insert request for the selected items and runs it through a modal progress
        /// dialog. Every recognised data type follows the same steps: read the range, text,
        /// position and copy settings into a helper of that type, then hand the helper to the
        /// dialog. Data types without a case, and an empty insert text, produce no dialog and no
        /// change.
        /// </summary>
        private void btnInstertSave_Click(object sender, RoutedEventArgs e)
        {
            // Trimming is only used to reject input that is blank or whitespace. The helper later
            // receives the untrimmed Text, so an entry such as "  abc " is inserted with its
            // spaces kept.
            string insertValue = txtInsertBox.Text.Trim();
            if (string.IsNullOrEmpty(insertValue))
            {
                // Returning focus to the box lets the user type at once. Nothing else happens, so
                // no message is shown and the window stays open.
                txtInsertBox.Focus();
                return;
            }
            // Each case uses its own helper element type, so the cast of the range combo's value
            // and the callbacks passed to the progress dialog must match MDataType. A mismatch
            // between the combo's values and the data type would leave Coloums null rather than
            // throw.
            switch (MDataType)
            {
                case DataType.Keyword:
                    // A new helper is created on every click, so settings from an earlier save
                    // never carry over.
                    WordEditorHelper<EKeyWord> keyWordSource = new WordEditorHelper<EKeyWord>();
                    // SelectedValue is the chosen item's Value member because InitControl sets
                    // SelectedValuePath to "Value". The as cast gives null when nothing is
                    // selected or when the value is not an EKeyWord array.
                    keyWordSource.Coloums = ComboBox_InsertRange.SelectedValue as EKeyWord[];
                    keyWordSource.EditType = WordEditType.Insert;
                    // EditType is fixed to Insert here whatever MEditType is, since this handler
                    // belongs to the insert tab.
                    keyWordSource.TargetValue = txtInsertBox.Text;
                    // IsChecked is a nullable bool, and Equals(true) is false for both null and
                    // false, so an indeterminate box counts as unchecked. The checks run in the
                    // order start, end, start-and-end and the first match wins. If none is
                    // checked, Index keeps whatever default the helper has; InitControl checks the
                    // start box on load so this does not happen at first.
                    if (chkInsertStartLocation.IsChecked.Equals(true))
                    {
                        keyWordSource.Index = InsertIndex.StartIndex;
                    }
                    else if (chkInsertEndLoation.IsChecked.Equals(true))
                    {
                        keyWordSource.Index = InsertIndex.EndIndex;
                    }
                    else if (chkInsertStartEndLoation.IsChecked.Equals(true))
                    {
                        keyWordSource.Index = InsertIndex.StartEndIndex;
                    }
                    // Both conditions are needed, so a copy box that is hidden but still checked
                    // does not set the flag. Example: for a keyword, InitControl makes
                    // chkInsertCopy visible, so ticking it gives NeedCopy true; for a type that
                    // leaves it collapsed, NeedCopy stays false even if it is checked.
                    if (chkInsertCopy.Visibility == Visibility.Visible && chkInsertCopy.IsChecked.Equals(true))
                    {
                        keyWordSource.NeedCopy = true;
                    }
                    else
                    {
                        keyWordSource.NeedCopy = false;
                    }

                    // The dialog is stored in the progressBar field, replacing any earlier
                    // instance, and is given the number of selected items together with the
                    // keyword-specific work and completion callbacks.
                    progressBar = new MyProgressBar(
                        "文字编辑",
                        0,
                        MSelectedData.Count,
                        KeyWordWorkFun,
                        KeyWordCompleteFun, 100, 0);
                    // ShowDialog receives the configured helper, so the insert settings travel
                    // with the dialog rather than through fields. The call blocks this handler
                    // until the dialog closes.
                    progressBar.ShowDialog(keyWordSource);
                    break;
                // The ad-group (Group) and campaign cases follow the same steps as the keyword
                // case, changing only the helper's element type and the callbacks. The copy flag
                // always ends up false here because chkInsertCopy is never made visible for these
                // two types.
                case DataType.Group:
                    WordEditorHelper<EGroup> groupSource = new WordEditorHelper<EGroup>();
                    groupSource.Coloums = ComboBox_InsertRange.SelectedValue as EGroup[];
                    groupSource.EditType = WordEditType.Insert;
                    groupSource.TargetValue = txtInsertBox.Text;
                    if (chkInsertStartLocation.IsChecked.Equals(true))
                    {
                        groupSource.Index = InsertIndex.StartIndex;
                    }
                    else if (chkInsertEndLoation.IsChecked.Equals(true))
                    {
                        groupSource.Index = InsertIndex.EndIndex;
                    }
                    else if (chkInsertStartEndLoation.IsChecked.Equals(true))
                    {
                        groupSource.Index = InsertIndex.StartEndIndex;
                    }
                    if (chkInsertCopy.Visibility == Visibility.Visible && chkInsertCopy.IsChecked.Equals(true))
                    {
                        groupSource.NeedCopy = true;
                    }
                    else
                    {
                        groupSource.NeedCopy = false;
                    }

                    progressBar = new MyProgressBar(
                        "文字编辑",
                        0,
                        MSelectedData.Count,
                        GroupWorkFun,
                        GroupCompleteFun, 100, 0);

                    progressBar.ShowDialog(groupSource);

                    break;
                // Same steps as the keyword case, typed to EPlan with the plan callbacks.
                case DataType.Campaign:
                    WordEditorHelper<EPlan> planSource = new WordEditorHelper<EPlan>();
                    planSource.Coloums = ComboBox_InsertRange.SelectedValue as EPlan[];
                    planSource.EditType = WordEditType.Insert;
                    planSource.TargetValue = txtInsertBox.Text;
                    if (chkInsertStartLocation.IsChecked.Equals(true))
                    {
                        planSource.Index = InsertIndex.StartIndex;
                    }
                    else if (chkInsertEndLoation.IsChecked.Equals(true))
                    {
                        planSource.Index = InsertIndex.EndIndex;
                    }
                    else if (chkInsertStartEndLoation.IsChecked.Equals(true))
                    {
                        planSource.Index = InsertIndex.StartEndIndex;
                    }
                    if (chkInsertCopy.Visibility == Visibility.Visible && chkInsertCopy.IsChecked.Equals(true))
                    {
                        planSource.NeedCopy = true;
                    }
                    else
                    {
                        planSource.NeedCopy = false;
                    }

                    progressBar = new MyProgressBar(
                        "文字编辑",
                        0,
                        MSelectedData.Count,
                        PlanWorkFun,
                        PlanCompleteFun, 100, 0);

                    progressBar.ShowDialog(planSource);
                    break;
                // Idea is one of the types for which InitControl shows chkInsertCopy, so the copy
                // flag can be true here.
                case DataType.Idea:
                    WordEditorHelper<EIdea> ideaSource = new WordEditorHelper<EIdea>();
                    ideaSource.Coloums = ComboBox_InsertRange.SelectedValue as EIdea[];
                    ideaSource.EditType = WordEditType.Insert;
                    ideaSource.TargetValue = txtInsertBox.Text;
                    if (chkInsertStartLocation.IsChecked.Equals(true))
                    {
                        ideaSource.Index = InsertIndex.StartIndex;
                    }
                    else if (chkInsertEndLoation.IsChecked.Equals(true))
                    {
                        ideaSource.Index = InsertIndex.EndIndex;
                    }
                    else if (chkInsertStartEndLoation.IsChecked.Equals(true))
                    {
                        ideaSource.Index = InsertIndex.StartEndIndex;
                    }
                    if (chkInsertCopy.Visibility == Visibility.Visible && chkInsertCopy.IsChecked.Equals(true))
                    {
                        ideaSource.NeedCopy = true;
                    }
                    else
                    {
                        ideaSource.NeedCopy = false;
                    }

                    progressBar = new MyProgressBar(
                        "文字编辑",
                        0,
                        MSelectedData.Count,
                        IdeaWorkFun,
                        IdeaCompleteFun, 100, 0);

                    progressBar.ShowDialog(ideaSource);
                    break;
                // Phone items also get a visible insert copy box, so NeedCopy follows the
                // checkbox.
                case DataType.Phone:
                    WordEditorHelper<EPhone> phoneSource = new WordEditorHelper<EPhone>();
                    phoneSource.Coloums = ComboBox_InsertRange.SelectedValue as EPhone[];
                    phoneSource.EditType = WordEditType.Insert;
                    phoneSource.TargetValue = txtInsertBox.Text;
                    if (chkInsertStartLocation.IsChecked.Equals(true))
                    {
                        phoneSource.Index = InsertIndex.StartIndex;
                    }
                    else if (chkInsertEndLoation.IsChecked.Equals(true))
                    {
                        phoneSource.Index = InsertIndex.EndIndex;
                    }
                    else if (chkInsertStartEndLoation.IsChecked.Equals(true))
                    {
                        phoneSource.Index = InsertIndex.StartEndIndex;
                    }
                    if (chkInsertCopy.Visibility == Visibility.Visible && chkInsertCopy.IsChecked.Equals(true))
                    {
                        phoneSource.NeedCopy = true;
                    }
                    else
                    {
                        phoneSource.NeedCopy = false;
                    }

                    progressBar = new MyProgressBar(
                        "文字编辑",
                        0,
                        MSelectedData.Count,
                        PhoneWorkFun,
                        PhoneCompleteFun, 100, 0);
                    progressBar.ShowDialog(phoneSource);
                    break;
                // The braces give each case its own scope, which lets later cases declare their
                // own locals without clashing with names used elsewhere in the switch.
                case DataType.APP:
                    {
                        WordEditorHelper<EAPP> appSource = new WordEditorHelper<EAPP>();
                        appSource.Coloums = ComboBox_InsertRange.SelectedValue as EAPP[];
                        appSource.EditType = WordEditType.Insert;
                        appSource.TargetValue = txtInsertBox.Text;
                        if (chkInsertStartLocation.IsChecked.Equals(true))
                        {
                            appSource.Index = InsertIndex.StartIndex;
                        }
                        else if (chkInsertEndLoation.IsChecked.Equals(true))
                        {
                            appSource.Index = InsertIndex.EndIndex;
                        }
                        else if (chkInsertStartEndLoation.IsChecked.Equals(true))
                        {
                            appSource.Index = InsertIndex.StartEndIndex;
                        }
                        if (chkInsertCopy.Visibility == Visibility.Visible && chkInsertCopy.IsChecked.Equals(true))
                        {
                            appSource.NeedCopy = true;
                        }
                        else
                        {
                            appSource.NeedCopy = false;
                        }

                        progressBar = new MyProgressBar(
                            "文字编辑",
                            0,
                            MSelectedData.Count,
                            APPWorkFun,
                            APPCompleteFun, 100, 0);
                        progressBar.ShowDialog(appSource);
                    }
                    break;
                // Sublink edits use the same settings and the sublink-specific callbacks.
                case DataType.Sublink:
                    {
                        WordEditorHelper<ESublink> sublinkSource = new WordEditorHelper<ESublink>();
                        sublinkSource.Coloums = ComboBox_InsertRange.SelectedValue as ESublink[];
                        sublinkSource.EditType = WordEditType.Insert;
                        sublinkSource.TargetValue = txtInsertBox.Text;
                        if (chkInsertStartLocation.IsChecked.Equals(true))
                        {
                            sublinkSource.Index = InsertIndex.StartIndex;
                        }
                        else if (chkInsertEndLoation.IsChecked.Equals(true))
                        {
                            sublinkSource.Index = InsertIndex.EndIndex;
                        }
                        else if (chkInsertStartEndLoation.IsChecked.Equals(true))
                        {
                            sublinkSource.Index = InsertIndex.StartEndIndex;
                        }
                        if (chkInsertCopy.Visibility == Visibility.Visible && chkInsertCopy.IsChecked.Equals(true))
                        {
                            sublinkSource.NeedCopy = true;
                        }
                        else
                        {
                            sublinkSource.NeedCopy = false;
                        }

                        progressBar = new MyProgressBar(
                            "文字编辑",
                            0,
                            MSelectedData.Count,
                            SublinkWorkFun,
                            SublinkCompleteFun, 100, 0);
                        progressBar.ShowDialog(sublinkSource);
                    }
                    break;
                // The break sits inside the braces here. It still leaves the switch, so behaviour
                // matches the cases whose break follows the block.
                case DataType.AdvancedAPP:
                    {
                        WordEditorHelper<EAdvancedAPP> advancedAppSource = new WordEditorHelper<EAdvancedAPP>();
                        advancedAppSource.Coloums = ComboBox_InsertRange.SelectedValue as EAdvancedAPP[];
                        advancedAppSource.EditType = WordEditType.Insert;
                        advancedAppSource.TargetValue = txtInsertBox.Text;
                        if (chkInsertStartLocation.IsChecked.Equals(true))
                        {
                            advancedAppSource.Index = InsertIndex.StartIndex;
                        }
                        else if (chkInsertEndLoation.IsChecked.Equals(true))
                        {
                            advancedAppSource.Index = InsertIndex.EndIndex;
                        }
                        else if (chkInsertStartEndLoation.IsChecked.Equals(true))
                        {
                            advancedAppSource.Index = InsertIndex.StartEndIndex;
                        }
                        if (chkInsertCopy.Visibility == Visibility.Visible && chkInsertCopy.IsChecked.Equals(true))
                        {
                            advancedAppSource.NeedCopy = true;
                        }
                        else
                        {
                            advancedAppSource.NeedCopy = false;
                        }

                        progressBar = new MyProgressBar(
                            "文字编辑",
                            0,
                            MSelectedData.Count,
                            AdvancedAPPWorkFun,
                            AdvancedAPPCompleteFun, 100, 0);
                        progressBar.ShowDialog(advancedAppSource);
                        break;
                    }
                // Identical steps for EAdvancedCss, with the helper named source.
                case DataType.AdvancedCss:
                    {
                        WordEditorHelper<EAdvancedCss> source = new WordEditorHelper<EAdvancedCss>();
                        source.Coloums = ComboBox_InsertRange.SelectedValue as EAdvancedCss[];
                        source.EditType = WordEditType.Insert;
                        source.TargetValue = txtInsertBox.Text;
                        if (chkInsertStartLocation.IsChecked.Equals(true))
                        {
                            source.Index = InsertIndex.StartIndex;
                        }
                        else if (chkInsertEndLoation.IsChecked.Equals(true))
                        {
                            source.Index = InsertIndex.EndIndex;
                        }
                        else if (chkInsertStartEndLoation.IsChecked.Equals(true))
                        {
                            source.Index = InsertIndex.StartEndIndex;
                        }
                        if (chkInsertCopy.Visibility == Visibility.Visible && chkInsertCopy.IsChecked.Equals(true))
                        {
                            source.NeedCopy = true;
                        }
                        else
                        {
                            source.NeedCopy = false;
                        }

                        progressBar = new MyProgressBar(
                            "文字编辑",
                            0,
                            MSelectedData.Count,
                            AdvancedCssWorkFun,
                            AdvancedCssCompleteFun, 100, 0);
                        progressBar.ShowDialog(source);
                        break;
                    }
                // The local is named sublinkSource but holds an EAdvancedGolden helper. Because it
                // lives in its own braces, it is a separate variable from the sublink case's local
                // of the same name.
                case DataType.AdvancedGolden:

                    {
                        WordEditorHelper<EAdvancedGolden> sublinkSource = new WordEditorHelper<EAdvancedGolden>();
                        sublinkSource.Coloums = ComboBox_InsertRange.SelectedValue as EAdvancedGolden[];
                        sublinkSource.EditType = WordEditType.Insert;
                        sublinkSource.TargetValue = txtInsertBox.Text;
                        if (chkInsertStartLocation.IsChecked.Equals(true))
                        {
                            sublinkSource.Index = InsertIndex.StartIndex;
                        }
                        else if (chkInsertEndLoation.IsChecked.Equals(true))
                        {
                            sublinkSource.Index = InsertIndex.EndIndex;
                        }
                        else if (chkInsertStartEndLoation.IsChecked.Equals(true))
                        {
                            sublinkSource.Index = InsertIndex.StartEndIndex;
                        }
                        if (chkInsertCopy.Visibility == Visibility.Visible && chkInsertCopy.IsChecked.Equals(true))
                        {
                            sublinkSource.NeedCopy = true;
                        }
                        else
                        {
                            sublinkSource.NeedCopy = false;
                        }

                        progressBar = new MyProgressBar(
                            "文字编辑",
                            0,
                            MSelectedData.Count,
                            AdvancedGoldenWorkFun,
                            AdvancedGoldenCompleteFun, 100, 0);
                        progressBar.ShowDialog(sublinkSource);
                        break;
                    }
                // Same pattern again, for EAdvancedImgLink with its own callbacks.
                case DataType.AdvancedImgLink:
                    {
                        WordEditorHelper<EAdvancedImgLink> sublinkSource = new WordEditorHelper<EAdvancedImgLink>();
                        sublinkSource.Coloums = ComboBox_InsertRange.SelectedValue as EAdvancedImgLink[];
                        sublinkSource.EditType = WordEditType.Insert;
                        sublinkSource.TargetValue = txtInsertBox.Text;
                        if (chkInsertStartLocation.IsChecked.Equals(true))
                        {
                            sublinkSource.Index = InsertIndex.StartIndex;
                        }
                        else if (chkInsertEndLoation.IsChecked.Equals(true))
                        {
                            sublinkSource.Index = InsertIndex.EndIndex;
                        }
                        else if (chkInsertStartEndLoation.IsChecked.Equals(true))
                        {
                            sublinkSource.Index = InsertIndex.StartEndIndex;
                        }
                        if (chkInsertCopy.Visibility == Visibility.Visible && chkInsertCopy.IsChecked.Equals(true))
                        {
                            sublinkSource.NeedCopy = true;
                        }
                        else
                        {
                            sublinkSource.NeedCopy = false;
                        }

                        progressBar = new MyProgressBar(
                            "文字编辑",
                            0,
                            MSelectedData.Count,
                            AdvancedImgLinkWorkFun,
                            AdvancedImgLinkCompleteFun, 100, 0);
                        progressBar.ShowDialog(sublinkSource);
                        break;
                    }
                // Reaching this case leaves the window unchanged and gives no feedback.
                default://其他编辑不做处理
                    break;
            }
        }

        /// <summary>
        /// Leaves the window without running any edit.
        /// </summary>
        private void btnCancle_Click(object sender, RoutedEventArgs e)
        {
            // ReturnResult is set before Close so that whatever reads it once the window has
            // closed sees false.
            this.ReturnResult = false;
            this.Close();
        }

        /// <summary>
        /// Runs once the window's controls exist. It must set up the controls before the title and
        /// header, because InitControl chooses which tabs are shown for the current MEditType.
        /// </summary>
        private void WordEditor_Loaded(object sender, RoutedEventArgs e)
        {
            // Tab visibility, combo sources and default checkbox states all come from this call.
            // Any handler relies on it, for example the insert save reading
            // ComboBox_InsertRange.SelectedValue.
            this.InitControl();

            // Delete, Insert and Replace share one title because InitControl shows all three of
            // those tabs together. Url gets its own title.
            switch (MEditType)
            {
                case WordEditType.Delete:
                case WordEditType.Insert:
                case WordEditType.Replace:
                    this.Title = "文字编辑";
                    break;
                case WordEditType.Url:
                    this.Title = "网址编辑";
                    break;
                // Other edit types keep whatever title the markup gives.
                default:
                    break;
            }
            // The header shows a label for the data type and, for each named type, the number of
            // selected items; for example, 5 selected keywords show the keyword label with 5.
            switch (MDataType)
            {
                case DataType.Campaign:
                    this.Panel_Title.NextText = "推广计划";
                    this.Panel_Title.Digital = MSelectedData.Count;
                    break;
                case DataType.Keyword:
                    this.Panel_Title.NextText = "关键词";
                    this.Panel_Title.Digital = MSelectedData.Count;
                    break;
                case DataType.Group:
                    this.Panel_Title.NextText = "推广单元";
                    this.Panel_Title.Digital = MSelectedData.Count;
                    break;
                case DataType.Idea:
                    this.Panel_Title.NextText = "推广创意";
                    this.Panel_Title.Digital = MSelectedData.Count;
                    break;
                case DataType.Sublink:
                    this.Panel_Title.NextText = "推广子链";
                    this.Panel_Title.Digital = MSelectedData.Count;
                    break;
                case DataType.AdvancedAPP:
                    this.Panel_Title.NextText = "APP强样式";
                    this.Panel_Title.Digital = MSelectedData.Count;
                    break;
                case DataType.AdvancedCss:
                    this.Panel_Title.NextText = "图文混排";
                    this.Panel_Title.Digital = MSelectedData.Count;
                    break;
                case DataType.AdvancedGolden:
                    this.Panel_Title.NextText = "黄金地带";
                    this.Panel_Title.Digital = MSelectedData.Count;
                    break;
                case DataType.AdvancedImgLink:
                    this.Panel_Title.NextText = "图文双子链";
                    this.Panel_Title.Digital = MSelectedData.Count;
                    break;
                case DataType.APP:
                    this.Panel_Title.NextText = "推广APP";
                    this.Panel_Title.Digital = MSelectedData.Count;
                    break;
                case DataType.Phone:
                    this.Panel_Title.NextText = "推广电话";
                    this.Panel_Title.Digital = MSelectedData.Count;
                    break;
                // Unrecognised types get a generic label and a count of 0, whatever MSelectedData
                // holds.
                default:
                    this.Panel_Title.NextText = "物料";
                    this.Panel_Title.Digital = 0;
                    break;
            }
        }

        /// <summary>
        /// Sets tab visibility, range combo sources and default choices from MEditType, then copy
        /// checkbox visibility from MDataType. The two switches are independent, so the copy-box
        /// switch runs even in URL mode.
        /// </summary>
        private void InitControl()
        {
            // Any of the three text edit types shows all three text tabs, so the user can switch
            // between delete, replace and insert in one window.
            switch (MEditType)
            {
                case WordEditType.Delete:
                case WordEditType.Insert:
                case WordEditType.Replace:
                    // Only these tabs are made visible here, so the URL tab keeps its markup
                    // visibility in text mode, and the reverse holds in URL mode.
                    this.TabItem_Delete.Visibility = Visibility.Visible;
                    this.TabItem_Replace.Visibility = Visibility.Visible;
                    this.TabItem_Insert.Visibility = Visibility.Visible;
                    // The replace tab is selected first even when MEditType is Delete or Insert.
                    this.TabControl_Main.SelectedItem = this.TabItem_Replace;
                    // With "Value" as the value path and "Text" as the display path, each combo
                    // shows an item's Text while SelectedValue returns its Value, which the save
                    // handlers cast to a typed array.
                    this.ComboBox_InsertRange.SelectedValuePath = "Value";
                    this.ComboBox_InsertRange.DisplayMemberPath = "Text";
                    // Each of the three range combos is filled by its own call to
                    // GetComboxSourceWordRange.
                    this.ComboBox_InsertRange.ItemsSource = GetComboxSourceWordRange();
                    this.ComboBox_ReplaceRange.SelectedValuePath = "Value";
                    this.ComboBox_ReplaceRange.DisplayMemberPath = "Text";
                    this.ComboBox_ReplaceRange.ItemsSource = GetComboxSourceWordRange();
                    this.ComboBox_DeleteRange.SelectedValuePath = "Value";
                    this.ComboBox_DeleteRange.DisplayMemberPath = "Text";
                    this.ComboBox_DeleteRange.ItemsSource = GetComboxSourceWordRange();
                    // Pre-checking the start position means a first insert has a position set
                    // without any user action.
                    this.chkInsertStartLocation.IsChecked = true;
                    break;
                // URL mode shows only the URL tab and selects it, so the text tabs are left as the
                // markup has them.
                case WordEditType.Url:
                    this.TabItem_Url.Visibility = Visibility.Visible;
                    this.TabControl_Main.SelectedItem = this.TabItem_Url;
                    this.ComboBox_UrlRange.SelectedValuePath = "Value";
                    this.ComboBox_UrlRange.DisplayMemberPath = "Text";
                    this.ComboBox_UrlRange.ItemsSource = GetComboxSourceUrlRange();
                    // Starts with the change-URL option selected so that a URL edit always has a
                    // mode at first.
                    this.rdbChangeUrl.IsChecked = true;
                    break;
                // Other edit types change no tabs or combos here, and the data-type switch below
                // still runs.
                default:
                    break;
            }
            // This switch decides which copy checkboxes exist, which in turn decides whether a
            // save can set NeedCopy.
            switch (MDataType)
            {
                // These nine types can be copied while being edited, so all three copy boxes are
                // shown.
                case DataType.Keyword:
                case DataType.Idea:
                case DataType.Sublink:
                case DataType.Phone:
                case DataType.APP:
                case DataType.AdvancedCss:
                case DataType.AdvancedGolden:
                case DataType.AdvancedImgLink:
                case DataType.AdvancedAPP:
                    // Only visibility is set here, so each box keeps its markup's checked and
                    // enabled state.
                    this.chkCopyForDelete.Visibility = Visibility.Visible;
                    this.chkCopyForReplace.Visibility = Visibility.Visible;
                    this.chkInsertCopy.Visibility = Visibility.Visible;
                    break;
                case DataType.Group:
                case DataType.Campaign:
                // Campaigns, ad groups and other types cannot be copied. The delete copy box is
                // still shown but forced unchecked and disabled, and the replace and insert copy
                // boxes stay collapsed as the markup sets them.
                default://编辑 推广计划预算 推广计划日程  其他 不能复制
                    this.chkCopyForDelete.Visibility = Visibility.Visible;
                    this.chkCopyForDelete.IsChecked = false;
                    this.chkCopyForDelete.IsEnabled = false;
                    break;
            }
        }
    }
}
