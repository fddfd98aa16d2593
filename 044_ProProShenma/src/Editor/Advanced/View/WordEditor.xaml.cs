/*
 * Code behind a text-editing dialog that receives a key, the selected rows, a data category and an
 * edit mode through its constructor, and wires four cancel buttons and four save buttons. Deleting
 * text works by branching on the data category. Each branch builds a helper typed to that
 * category's column enum and fills it with the columns chosen in the delete-range combo box, the
 * DelText mode and a copy flag. It then creates a progress bar bound to that category's work and
 * completion callbacks and hands it the helper.
 */
using MelriRio.Controls;
using System;
using System.Linq;
using System.Windows;
using Pro.Model;
using Pro.Model.Shenma;
using Pro.Model.Common;
using Pro.Model.Enum;
using MelriRio.Progress;
using MelriRio.Progress.ProgressHandler;

namespace Pro.ProShenma.Editor.Advanced.View
{
    /// <summary>
    /// 文字编辑
    /// </summary>
    public partial class WordEditor
    {
        #region 
        private int resuCount;
        /// <summary>
        /// Selected rows to edit; its Count is passed to every progress bar the delete path
        /// creates.
        /// </summary>
        private SelectedData _mSelectedData;
        public SelectedData MSelectedData
        {
            get { return _mSelectedData; }
            set { _mSelectedData = value; }
        }
        private DBKey _mKey;
        public DBKey MKey
        {
            get { return _mKey; }
            set { _mKey = value; }
        }
        /// <summary>
        /// Edit mode supplied by the caller; the delete path sets DelText on its helper no matter
        /// what this holds.
        /// </summary>
        private Pro.Model.Enum.WordEditType _mEditType;
        public Pro.Model.Enum.WordEditType MEditType
        {
            get { return _mEditType; }
            set { _mEditType = value; }
        }
        /// <summary>
        /// Decides which branch of the delete switch runs, and so which column enum type, combo-box
        /// cast and callback pair are used.
        /// </summary>
        private Pro.Model.Enum.DataType _mDataType;
        public Pro.Model.Enum.DataType MDataType {
            get { return _mDataType; }
            set { _mDataType = value; }
        }
        /// <summary>
        /// Overwritten on every delete click, so it holds only the most recently created progress
        /// bar.
        /// </summary>
        public MyProgressBar progressBar ;
        public bool ReturnResult; //返回成功失败的结果
        #endregion

        /// <summary>
        /// All four arguments are stored before Loaded and the button handlers are hooked up, so
        /// any handler that runs later sees them already set. The four cancel buttons share one
        /// handler, while each save button gets its own.
        /// </summary>
        public WordEditor(DBKey key, SelectedData selectedData, DataType dataType, Pro.Model.Enum.WordEditType editType)
        {
            this.InitializeComponent();
            this.MKey = key;
            this.MDataType = dataType;
            this.MEditType = editType;
            this.MSelectedData = selectedData;
            this.Loaded += WordEditor_Loaded;
            btnInsertCancle.Click += btnCancle_Click; //添加取消按钮
            btnReplaceCancle.Click += btnCancle_Click; //替换取消按钮
            btnUrlCancle.Click += btnCancle_Click;//URL取消按钮
            btnDeleteCancle.Click += btnCancle_Click; //删除取消按钮
            btnInstertSave.Click += btnInstertSave_Click;// 添加确认按钮
            btnReplaceSave.Click += btnReplaceSave_Click;// 替换确认按钮
            btnUrlSave.Click += btnUrlSave_Click;//URL确认按钮
            btnDeleteSave.Click += btnDeleteSave_Click;//删除确认按钮
        }
        #region 删除
        /// <summary>
        /// 删除确认按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeleteSave_Click(object sender, RoutedEventArgs e)
        {

            // A category with no matching case falls out of the switch, so the click builds no
            // helper and opens no progress dialog.
            switch (this.MDataType) //分类型  每种类型删除的列都不一样
            {

                case DataType.SearchPhone: //搜索词
                    // Pattern shared by every branch: create a helper typed to this category's
                    // enum, fill it from the controls, then open a progress bar with this
                    // category's callbacks.
                    WordEditorHelper<EPhone> helper = new WordEditorHelper<EPhone>();
                    // The as cast gives an EPhone array only when the combo box's SelectedValue
                    // really is one; any other value, or no selection, leaves Coloums null instead
                    // of throwing.
                    helper.Coloums = ComboBox_DeleteRange.SelectedValue as EPhone[];
                    helper.EditType = WordEditType.DelText;
                    // Copy counts only when the checkbox is both visible and checked. A hidden box
                    // gives false even if it was ticked, and because IsChecked is a nullable bool,
                    // an indeterminate (null) state also gives false.
                    if (chkCopyForDelete.Visibility == System.Windows.Visibility.Visible
                        && chkCopyForDelete.IsChecked == true)
                        helper.NeedCopy = true;
                    else
                        helper.NeedCopy = false;            

                    // Receives 0 and the selected row count, e.g. 25 selected rows gives 0 and 25,
                    // plus the phone work and completion callbacks that handle this category.
                    progressBar = new MyProgressBar("文字编辑",
                           0, this.MSelectedData.Count, PhoneWorkFun, PhoneCompleteFun);
                    // The helper carrying columns, mode and copy flag is passed to ShowDialog,
                    // which is the only place in this handler it leaves the method.
                    this.progressBar.ShowDialog(helper);
                    break;
                case DataType.APPPhone://无线应用
                    // Same steps for wireless apps, with EAPP as the column type and the APP
                    // callbacks.
                    WordEditorHelper<EAPP> eapphelper = new WordEditorHelper<EAPP>();
                    eapphelper.Coloums = ComboBox_DeleteRange.SelectedValue as EAPP[];
                    eapphelper.EditType = WordEditType.DelText;
                    if (chkCopyForDelete.Visibility == System.Windows.Visibility.Visible
                        && chkCopyForDelete.IsChecked == true)
                        eapphelper.NeedCopy = true;
                    else
                        eapphelper.NeedCopy = false;

                    progressBar = new MyProgressBar("文字编辑",
                           0, this.MSelectedData.Count, APPWorkFun, APPCompleteFun);
                    this.progressBar.ShowDialog(eapphelper);
                    break;
                   
                // Sublink branch; the combo box value must be an ESublink array here, otherwise
                // Coloums ends up null.
                case DataType.Sublink: //组件附属链接
                    WordEditorHelper<ESublink> sub = new WordEditorHelper<ESublink>();
                    sub.Coloums = ComboBox_DeleteRange.SelectedValue as ESublink[];
                    sub.EditType = WordEditType.DelText;
                    if (chkCopyForDelete.Visibility == System.Windows.Visibility.Visible
                        && chkCopyForDelete.IsChecked == true)
                        sub.NeedCopy = true;
                    else
                        sub.NeedCopy = false;

                    progressBar = new MyProgressBar("文字编辑",
                           0, this.MSelectedData.Count, SublinkWorkFun, SublinkCompleteFun);
                    this.progressBar.ShowDialog(sub);
                    break;

                // Advanced wireless-app branch, keyed to EAdvancedAPP and its own callback pair.
                case DataType.AdvancedAPP://无线应用-高级
                    WordEditorHelper<EAdvancedAPP> ead = new WordEditorHelper<EAdvancedAPP>();
                    ead.Coloums = ComboBox_DeleteRange.SelectedValue as EAdvancedAPP[];
                    ead.EditType = WordEditType.DelText;
                    if (chkCopyForDelete.Visibility == System.Windows.Visibility.Visible
                        && chkCopyForDelete.IsChecked == true)
                        ead.NeedCopy = true;
                    else
                        ead.NeedCopy = false;

                    progressBar = new MyProgressBar("文字编辑",
                           0, this.MSelectedData.Count, AdvancedAPPWorkFun, AdvancedAPPCompleteFun);
                    this.progressBar.ShowDialog(ead);
                    break;
             
                // Advanced CSS branch; same visible-and-checked rule decides the copy flag.
                case DataType.AdvancedCss: //CSS编辑 高级
                    WordEditorHelper<EAdvancedCss> css = new WordEditorHelper<EAdvancedCss>();
                    css.Coloums = ComboBox_DeleteRange.SelectedValue as EAdvancedCss[];
                    css.EditType = WordEditType.DelText;
                    if (chkCopyForDelete.Visibility == System.Windows.Visibility.Visible
                        && chkCopyForDelete.IsChecked == true)
                        css.NeedCopy = true;
                    else
                        css.NeedCopy = false;

                    progressBar = new MyProgressBar("文字编辑",
                           0, this.MSelectedData.Count, AdvancedCssWorkFun, AdvancedCssCompleteFun);
                    this.progressBar.ShowDialog(css);
                    break;
                // AdvancedGolden branch, using EAdvancedGolden columns and the matching work and
                // completion callbacks.
                case DataType.AdvancedGolden:
                    WordEditorHelper<EAdvancedGolden> adg = new WordEditorHelper<EAdvancedGolden>();
                    adg.Coloums = ComboBox_DeleteRange.SelectedValue as EAdvancedGolden[];
                    adg.EditType = WordEditType.DelText;
                    if (chkCopyForDelete.Visibility == System.Windows.Visibility.Visible
                        && chkCopyForDelete.IsChecked == true)
                        adg.NeedCopy = true;
                    else
                        adg.NeedCopy = false;

                    progressBar = new MyProgressBar("文字编辑",
                           0, this.MSelectedData.Count, AdvancedGoldenWorkFun, AdvancedGoldenCompleteFun);
                    this.progressBar.ShowDialog(adg);
                    break;
                // AdvancedImgLink branch, same sequence with EAdvancedImgLink.
                case DataType.AdvancedImgLink:
                    WordEditorHelper<EAdvancedImgLink> adi = new WordEditorHelper<EAdvancedImgLink>();
                    adi.Coloums = ComboBox_DeleteRange.SelectedValue as EAdvancedImgLink[];
                    adi.EditType = WordEditType.DelText;
                    if (chkCopyForDelete.Visibility == System.Windows.Visibility.Visible
                        && chkCopyForDelete.IsChecked == true)
                        adi.NeedCopy = true;
                    else
                        adi.NeedCopy = false;

                    progressBar = new MyProgressBar("文字编辑",
                           0, this.MSelectedData.Count, AdvancedImgLinkWorkFun, AdvancedImgLinkCompleteFun);
                    this.progressBar.ShowDialog(adi);
                    break;
                // Idea branch; its columns are cast to EIdea and the Idea callbacks run the edit.
                case DataType.Idea: //创意编辑
                    WordEditorHelper<EIdea> idea = new WordEditorHelper<EIdea>();
                    idea.Coloums = ComboBox_DeleteRange.SelectedValue as EIdea[];
                    idea.EditType = WordEditType.DelText;
                    if (chkCopyForDelete.Visibility == System.Windows.Visibility.Visible
                        && chkCopyForDelete.IsChecked == true)
                        idea.NeedCopy = true;
                    else
                        idea.NeedCopy = false;

                    progressBar = new MyProgressBar("文字编辑",
                           0, this.MSelectedData.Count, IdeaWorkFun, IdeaCompleteFun);
                    this.progressBar.ShowDialog(idea);
                    break;
                // Keyword branch; columns come from the combo box as an EKeyWord array.
                case DataType.KeyWord: //关键词编辑
                    WordEditorHelper<EKeyWord> keyword = new WordEditorHelper<EKeyWord>();
                    keyword.Coloums = ComboBox_DeleteRange.SelectedValue as EKeyWord[];
                    keyword.EditType = WordEditType.DelText;
                    if (chkCopyForDelete.Visibility == System.Windows.Visibility.Visible
                        && chkCopyForDelete.IsChecked == true)
                        keyword.NeedCopy = true;
                    else
                        keyword.NeedCopy = false;

                    progressBar = new MyProgressBar("文字编辑",
                           0, this.MSelectedData.Count, KeyWordWorkFun, KeyWordCompleteFun);
                    this.progressBar.ShowDialog(keyword);
                    break;

                // Group branch, following the same helper-then-progress-bar order as the others.
                case DataType.Group://组编辑
                    WordEditorHelper<EGroup> group = new WordEditorHelper<EGroup>();
                    group.Coloums = ComboBox_DeleteRange.SelectedValue as EGroup[];
                    group.EditType = WordEditType.DelText;
                    if (chkCopyForDelete.Visibility == System.Windows.Visibility.Visible
                        && chkCopyForDelete.IsChecked == true)
                        group.NeedCopy = true;
                    else
                        group.NeedCopy = false;

                    progressBar = new MyProgressBar("文字编辑",
                           0, this.MSelectedData.Count, GroupWorkFun, GroupCompleteFun);
                    this.progressBar.ShowDialog(group);
                    break;
                // Plan branch, the last case; a helper built here with EPlan columns is handed to
                // the Plan callbacks.
                case DataType.Plan:
                    WordEditorHelper<EPlan> plan = new WordEditorHelper<EPlan>();
                    plan.Coloums = ComboBox_DeleteRange.SelectedValue as EPlan[];
                    plan.EditType = WordEditType.DelText;
                    if (chkCopyForDelete.Visibility == System.Windows.Visibility.Visible
                        && chkCopyForDelete.IsChecked == true)
                        plan.NeedCopy = true;
                    else
                        plan.NeedCopy = false;

                    // As in every branch, a new progress bar replaces the field's previous one
                    // before it is shown.
                    progressBar  =new MyProgressBar("文字编辑",
                           0, this.MSelectedData.Count, PlanWorkFun, PlanCompleteFun);
                    this.progressBar.ShowDialog(plan);
                    break;
            }
        }
        #endregion
    }
}
