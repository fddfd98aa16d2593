/*
 * Runs the save action for bulk URL editing in the word editor window. It first rejects a blank
 * text box for the chosen URL operation. It then builds a typed WordEditorHelper that holds the
 * column range from ComboBox_UrlRange, the URL operation and its target text. MDataType picks the
 * entity type, and each branch opens a MyProgressBar wired to that type's own work and completion
 * handlers, with the helper passed to ShowDialog. The progress bar is built with the count of
 * MSelectedData, so the selection must be set before the button is clicked.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pro.Model;
using Pro.Model.Shenma;
using Pro.ProjectInterfaces;
using Pro.Model.Enum;
using Pro.Model.Common;
using MelriRio.Progress.ProgressHandler;
using Pro.Common;

namespace Pro.ProShenma.Editor.Advanced.View
{
    /// <summary>
    /// WordEditor.xaml 的交互逻辑
    /// </summary>
    public partial class WordEditor : FixedWindow
    {
        #region 系统程序

        #region 移动搜索网址
        /// <summary>
        /// 保存移动搜索网址
        /// </summary>
        void btnUrlSave_Click(object sender, RoutedEventArgs e)
        {
            #region 检查URL数据合法性
            //如果选择URL修改项，即检查当前选择类型
            if (this.rdbChangeUrl.IsChecked == true)
            {
                // Trimming before the emptiness check makes text of only spaces count as empty. In
                // that case the handler puts focus back on the box and returns, so no progress
                // dialog starts and no message is shown.
                string url = this.txtChangeURL.Text.Trim();
                if (string.IsNullOrEmpty(url))
                {
                    // Focusing the box and returning is the only feedback; every branch below
                    // relies on this check having passed, so TargetValue is never blank for the
                    // Change operation.
                    this.txtChangeURL.Focus();
                    return;
                }
            }

            //如果选择移除URL参数项，即检查当前选择类型
            if (this.rdbDelURLPar.IsChecked == true)
            {
                // This is the same guard for the parameter-removal option, so a Remove operation
                // never receives an empty parameter name. The delete-address option takes no input
                // and so has no check here.
                string urlparam = this.txtDelURLPar.Text.Trim();
                if (string.IsNullOrEmpty(urlparam))
                {
                    this.txtDelURLPar.Focus();
                    return;
                }
            }
            #endregion
            // Every case below follows the same pattern: create a helper for the entity type, set
            // Coloums, EditType, UOpt and TargetValue, then start a progress dialog with that
            // type's WorkFun and CompleteFun pair. A new data type needs a new case, or the button
            // does nothing for it.
            switch(MDataType){
                case DataType.APP:
                    {
                        #region APP网址编辑
                        // The helper gathers all the settings for one run. It is a fresh object on
                        // each click, so nothing carries over from an earlier save.
                        WordEditorHelper<EAPP> ah = new WordEditorHelper<EAPP>();
                        // The cast uses 'as', so if SelectedValue is not an EAPP[] (for example,
                        // nothing is selected, or the range list holds another type), Coloums
                        // becomes null instead of throwing. The code here does not handle that
                        // null.
                        ah.Coloums = this.ComboBox_UrlRange.SelectedValue as EAPP[];
                        ah.EditType = WordEditType.URL;
                        //当前选择URL修改
                        if (this.rdbChangeUrl.IsChecked == true)
                        {
                            // The three radio checks are separate ifs, not else-ifs. If more than
                            // one were checked, the last one tested would set UOpt. If none is
                            // checked, UOpt keeps the helper's default.
                            ah.UOpt = UrlOpt.Change;
                            //获取对应选择的值
                            ah.TargetValue = this.txtChangeURL.Text.Trim();
                        }
                        //当前选择当前选择移除URL参数
                        if (this.rdbDelURLPar.IsChecked == true)
                        {
                            // For Remove, TargetValue holds the trimmed parameter text instead of
                            // a replacement URL. The same TargetValue field therefore means
                            // different things depending on UOpt.
                            ah.UOpt = UrlOpt.Remove;
                            //获取对应选择的值
                            ah.TargetValue = this.txtDelURLPar.Text.Trim();
                        }
                        //当前选择当前选择移除URL
                        if (this.rdbDelURLAddr.IsChecked == true)
                        {
                            // Delete sets no TargetValue, so it stays at whatever the new helper
                            // holds by default.
                            ah.UOpt = UrlOpt.Delete;
                        }

                        // The new dialog replaces any earlier one held in the progressBar field.
                        // It is built with the count of MSelectedData, so an empty selection gives
                        // zero, and it is tied to APPWorkFun and APPCompleteFun. The helper built
                        // above is the object handed to ShowDialog.
                        this.progressBar = new MyProgressBar("网址编辑", 0L, this.MSelectedData.Count, new Action<Object[]>(this.APPWorkFun), new Action<ProgressArgs>(this.APPCompleteFun), 100L, 0);
                        this.progressBar.ShowDialog(ah);
                        #endregion
                    }break;
                // This is the sublink branch. Only the element type ESublink and the
                // SublinkWorkFun/SublinkCompleteFun pair differ from the APP branch.
                case DataType.Sublink:
                    {
                        #region 子链网址编辑
                        WordEditorHelper<ESublink> ah = new WordEditorHelper<ESublink>();
                        // If the selected range is not an ESublink[], Coloums becomes null here,
                        // just as in every other branch.
                        ah.Coloums = this.ComboBox_UrlRange.SelectedValue as ESublink[];
                        ah.EditType = WordEditType.URL;
                        //当前选择URL修改
                        if (this.rdbChangeUrl.IsChecked == true)
                        {
                            ah.UOpt = UrlOpt.Change;
                            //获取对应选择的值
                            ah.TargetValue = this.txtChangeURL.Text.Trim();
                        }
                        //当前选择当前选择移除URL参数
                        if (this.rdbDelURLPar.IsChecked == true)
                        {
                            ah.UOpt = UrlOpt.Remove;
                            //获取对应选择的值
                            ah.TargetValue = this.txtDelURLPar.Text.Trim();
                        }
                        //当前选择当前选择移除URL
                        if (this.rdbDelURLAddr.IsChecked == true)
                        {
                            ah.UOpt = UrlOpt.Delete;
                        }

                        this.progressBar = new MyProgressBar("网址编辑", 0L, this.MSelectedData.Count, new Action<Object[]>(this.SublinkWorkFun), new Action<ProgressArgs>(this.SublinkCompleteFun), 100L, 0);
                        this.progressBar.ShowDialog(ah);
                        #endregion
                    }break;
                // This is the CSS site-attribute branch, using EAdvancedCss with its own work and
                // completion handlers. Validation and option mapping match the other cases.
                case DataType.AdvancedCss:
                    {
                        #region 网站属性(CSS)网址编辑
                        WordEditorHelper<EAdvancedCss> ah = new WordEditorHelper<EAdvancedCss>();
                        ah.Coloums = this.ComboBox_UrlRange.SelectedValue as EAdvancedCss[];
                        ah.EditType = WordEditType.URL;
                        //当前选择URL修改
                        if (this.rdbChangeUrl.IsChecked == true)
                        {
                            ah.UOpt = UrlOpt.Change;
                            //获取对应选择的值
                            ah.TargetValue = this.txtChangeURL.Text.Trim();
                        }
                        //当前选择当前选择移除URL参数
                        if (this.rdbDelURLPar.IsChecked == true)
                        {
                            ah.UOpt = UrlOpt.Remove;
                            //获取对应选择的值
                            ah.TargetValue = this.txtDelURLPar.Text.Trim();
                        }
                        //当前选择当前选择移除URL
                        if (this.rdbDelURLAddr.IsChecked == true)
                        {
                            ah.UOpt = UrlOpt.Delete;
                        }

                        // Only the handler pair tells this run apart from the others. Pairing
                        // AdvancedCssWorkFun with another type's completion handler would mix up
                        // the types the two callbacks work on.
                        this.progressBar = new MyProgressBar("网址编辑", 0L, this.MSelectedData.Count, new Action<Object[]>(this.AdvancedCssWorkFun), new Action<ProgressArgs>(this.AdvancedCssCompleteFun), 100L, 0);
                        this.progressBar.ShowDialog(ah);
                        #endregion
                    }break;
                // This is the APP site-attribute branch, using EAdvancedAPP. It is a separate type
                // from the plain APP case above, with its own handlers.
                case DataType.AdvancedAPP:
                    {
                        #region 网站属性(APP)网址编辑
                        WordEditorHelper<EAdvancedAPP> ah = new WordEditorHelper<EAdvancedAPP>();
                        ah.Coloums = this.ComboBox_UrlRange.SelectedValue as EAdvancedAPP[];
                        ah.EditType = WordEditType.URL;
                        //当前选择URL修改
                        if (this.rdbChangeUrl.IsChecked == true)
                        {
                            ah.UOpt = UrlOpt.Change;
                            //获取对应选择的值
                            ah.TargetValue = this.txtChangeURL.Text.Trim();
                        }
                        //当前选择当前选择移除URL参数
                        if (this.rdbDelURLPar.IsChecked == true)
                        {
                            ah.UOpt = UrlOpt.Remove;
                            //获取对应选择的值
                            ah.TargetValue = this.txtDelURLPar.Text.Trim();
                        }
                        //当前选择当前选择移除URL
                        if (this.rdbDelURLAddr.IsChecked == true)
                        {
                            ah.UOpt = UrlOpt.Delete;
                        }

                        // As in the other branches, the dialog is built with the MSelectedData
                        // count, and the helper is the argument passed to ShowDialog.
                        this.progressBar = new MyProgressBar("网址编辑", 0L, this.MSelectedData.Count, new Action<Object[]>(this.AdvancedAPPWorkFun), new Action<ProgressArgs>(this.AdvancedAPPCompleteFun), 100L, 0);
                        this.progressBar.ShowDialog(ah);
                        #endregion
                    }break;
                // This branch handles EAdvancedGolden items, with the AdvancedGolden handler pair.
                case DataType.AdvancedGolden:
                    {
                        #region 网站属性(金品)网址编辑
                        WordEditorHelper<EAdvancedGolden> ah = new WordEditorHelper<EAdvancedGolden>();
                        ah.Coloums = this.ComboBox_UrlRange.SelectedValue as EAdvancedGolden[];
                        ah.EditType = WordEditType.URL;
                        //当前选择URL修改
                        if (this.rdbChangeUrl.IsChecked == true)
                        {
                            ah.UOpt = UrlOpt.Change;
                            //获取对应选择的值
                            ah.TargetValue = this.txtChangeURL.Text.Trim();
                        }
                        //当前选择当前选择移除URL参数
                        if (this.rdbDelURLPar.IsChecked == true)
                        {
                            ah.UOpt = UrlOpt.Remove;
                            //获取对应选择的值
                            ah.TargetValue = this.txtDelURLPar.Text.Trim();
                        }
                        //当前选择当前选择移除URL
                        if (this.rdbDelURLAddr.IsChecked == true)
                        {
                            ah.UOpt = UrlOpt.Delete;
                        }

                        this.progressBar = new MyProgressBar("网址编辑", 0L, this.MSelectedData.Count, new Action<Object[]>(this.AdvancedGoldenWorkFun), new Action<ProgressArgs>(this.AdvancedGoldenCompleteFun), 100L, 0);
                        this.progressBar.ShowDialog(ah);
                        #endregion
                    }break;
                // This branch handles EAdvancedImgLink items. The column array cast and the option
                // mapping are the same as in the other cases.
                case DataType.AdvancedImgLink:
                    {
                        #region 网站属性(图文链接)网址编辑
                        WordEditorHelper<EAdvancedImgLink> ah = new WordEditorHelper<EAdvancedImgLink>();
                        ah.Coloums = this.ComboBox_UrlRange.SelectedValue as EAdvancedImgLink[];
                        ah.EditType = WordEditType.URL;
                        //当前选择URL修改
                        if (this.rdbChangeUrl.IsChecked == true)
                        {
                            ah.UOpt = UrlOpt.Change;
                            //获取对应选择的值
                            ah.TargetValue = this.txtChangeURL.Text.Trim();
                        }
                        //当前选择当前选择移除URL参数
                        if (this.rdbDelURLPar.IsChecked == true)
                        {
                            ah.UOpt = UrlOpt.Remove;
                            //获取对应选择的值
                            ah.TargetValue = this.txtDelURLPar.Text.Trim();
                        }
                        //当前选择当前选择移除URL
                        if (this.rdbDelURLAddr.IsChecked == true)
                        {
                            ah.UOpt = UrlOpt.Delete;
                        }

                        this.progressBar = new MyProgressBar("网址编辑", 0L, this.MSelectedData.Count, new Action<Object[]>(this.AdvancedImgLinkWorkFun), new Action<ProgressArgs>(this.AdvancedImgLinkCompleteFun), 100L, 0);
                        this.progressBar.ShowDialog(ah);
                        #endregion
                    }break;
                // This is the idea branch, using EIdea with IdeaWorkFun and IdeaCompleteFun.
                case DataType.Idea:
                    {
                        #region 创意网址编辑
                        WordEditorHelper<EIdea> ah = new WordEditorHelper<EIdea>();
                        ah.Coloums = this.ComboBox_UrlRange.SelectedValue as EIdea[];
                        ah.EditType = WordEditType.URL;
                        //当前选择URL修改
                        if (this.rdbChangeUrl.IsChecked == true)
                        {
                            ah.UOpt = UrlOpt.Change;
                            //获取对应选择的值
                            ah.TargetValue = this.txtChangeURL.Text.Trim();
                        }
                        //当前选择当前选择移除URL参数
                        if (this.rdbDelURLPar.IsChecked == true)
                        {
                            ah.UOpt = UrlOpt.Remove;
                            //获取对应选择的值
                            ah.TargetValue = this.txtDelURLPar.Text.Trim();
                        }
                        //当前选择当前选择移除URL
                        if (this.rdbDelURLAddr.IsChecked == true)
                        {
                            ah.UOpt = UrlOpt.Delete;
                        }

                        this.progressBar = new MyProgressBar("网址编辑", 0L, this.MSelectedData.Count, new Action<Object[]>(this.IdeaWorkFun), new Action<ProgressArgs>(this.IdeaCompleteFun), 100L, 0);
                        this.progressBar.ShowDialog(ah);
                        #endregion
                    }break;
                // This is the keyword branch, using EKeyWord with KeyWordWorkFun and
                // KeyWordCompleteFun. It follows the same steps as the other cases.
                case DataType.Keyword:
                    {
                        #region 关键词编辑URL
                        WordEditorHelper<EKeyWord> ah = new WordEditorHelper<EKeyWord>();
                        // Coloums is again read from ComboBox_UrlRange. If that list holds arrays
                        // of a different element type than MDataType implies, the cast gives null.
                        ah.Coloums = this.ComboBox_UrlRange.SelectedValue as EKeyWord[];
                        ah.EditType = WordEditType.URL;
                        //当前选择URL修改
                        if (this.rdbChangeUrl.IsChecked == true)
                        {
                            ah.UOpt = UrlOpt.Change;
                            //获取对应选择的值
                            ah.TargetValue = this.txtChangeURL.Text.Trim();
                        }
                        //当前选择当前选择移除URL参数
                        if (this.rdbDelURLPar.IsChecked == true)
                        {
                            ah.UOpt = UrlOpt.Remove;
                            //获取对应选择的值
                            ah.TargetValue = this.txtDelURLPar.Text.Trim();
                        }
                        //当前选择当前选择移除URL
                        if (this.rdbDelURLAddr.IsChecked == true)
                        {
                            ah.UOpt = UrlOpt.Delete;
                        }

                        // The handler names here use KeyWord with a capital W, matching the
                        // EKeyWord type rather than the DataType.Keyword case name.
                        this.progressBar = new MyProgressBar("网址编辑", 0L, this.MSelectedData.Count, new Action<Object[]>(this.KeyWordWorkFun), new Action<ProgressArgs>(this.KeyWordCompleteFun), 100L, 0);
                        this.progressBar.ShowDialog(ah);
                        #endregion
                    }break;
                // Any other MDataType leaves the handler quietly. The input checks above still
                // ran, but no helper or progress dialog is created.
                default:break;
            }
            

        }
        #endregion
        #endregion
    }
}
