/*
 * Runs a two-step batch import for one of five data kinds: phone, sublink, idea, keyword or group.
 * The constructor stores the scope key, the plan and group ids, the optional text and the kind. On
 * Loaded, the matching tab is shown and an input control is placed in that tab's panel. When the
 * input control raises its validate callback, its parsed lines and tree selection are handed to a
 * validation control, which replaces it in the same panel while the step-two radio is checked. The
 * validation control's return callback swaps the input control back in. Its save callback sets
 * ReturnResult, then either closes the window or goes back to input.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Pro.ProjectInterfaces;
using MelriRio;
using Pro.Model;
using Pro.Model.Enum;

namespace Pro.ProShenma.Editor.Batch.View
{
    /// <summary>
    /// BatchWindow.xaml 的交互逻辑
    /// </summary>
    public partial class BatchWindow : FixedWindow
    {
        /// <summary>
        /// Each kind has one input control and one validation control. The input control is built
        /// in BatchWindow_Loaded; the validation control is built on the first validate event and
        /// reused after that. Both stay referenced while swapped out of the panel, so the user's
        /// input survives moving back and forth between steps.
        /// </summary>
        private GroupBatchAdd _groupBatch;
        private GroupBatchValidate _groupValidate;
        private IdeaBatchAdd _ideaBatch;
        private IdeaBatchValidate _ideaValidate;
        /// <summary>
        /// Group scope. It is passed to every input control except the group one.
        /// </summary>
        private string _mGroupuuid;

        /// <summary>
        /// 创意作用域
        /// </summary>
        private DBKey _mKey;

        /// <summary>
        /// 计划作用域
        /// </summary>
        private string _mPlanuuid;

        /// <summary>
        /// 组导入的创意使用
        /// </summary>
        public String MTextValus = "";

        /// <summary>
        /// 导入数据类型
        /// </summary>
        private DataType _mType;

        /// <summary>
        /// The remaining input/validation pairs follow the same lifecycle as the group and idea
        /// pairs above.
        /// </summary>
        private SublinkBatchAdd _sublinkBatch;
        private SublinkBatchValidate _sublinkValidate;
        private PhoneBatchAdd _PhoneBatch;
        private PhoneBatchValidate _PhoneValidate;
        private KeywordBatchAdd _keywordBatch;
        private KeywordBatchValidate _keywordValidate;

        /// <summary>
        /// 返回批量操作标识
        /// </summary>
        public bool ReturnResult;

        /// <summary>
        /// 批量操作窗口
        /// </summary>
        /// <param name="key">创意作用域</param>
        /// <param name="type">必须指定初始的类型及范围</param>
        /// <param name="planuuid">计划范围(可选)</param>
        /// <param name="groupuuid">组范围(可选)</param>
        /// <param name="valus">组导入的创意使用</param>
        public BatchWindow(DBKey key, DataType type, string planuuid, string groupuuid, string valus = "")
        {
            // The named tabs, panels and radios used by the handlers exist only after
            // InitializeComponent has run.
            InitializeComponent();
            MKey = key;
            MPlanuuid = planuuid;
            MGroupuuid = groupuuid;
            MTextValus = valus;
            MType = type;
            // Building the controls is deferred to Loaded, so values assigned to MKey, MType and
            // the other public properties after construction, but before the window is shown, are
            // the ones used.
            Loaded += BatchWindow_Loaded;
            // Starts false. Only the save handlers set it to true, and every validate handler
            // resets it to false when a new validation round begins.
            ReturnResult = false;
        }

        /// <summary>
        /// Plain pass-through properties with no change notification. BatchWindow_Loaded reads them
        /// once the window is loaded.
        /// </summary>
        public string MGroupuuid
        {
            get { return _mGroupuuid; }
            set { _mGroupuuid = value; }
        }

        public DBKey MKey
        {
            get { return _mKey; }
            set { _mKey = value; }
        }

        public string MPlanuuid
        {
            get { return _mPlanuuid; }
            set { _mPlanuuid = value; }
        }

        public DataType MType
        {
            get { return _mType; }
            set { _mType = value; }
        }

        /// <summary>
        /// Shows and selects only the tab that matches MType. For example, with MType Keyword,
        /// TabItem_Keyword becomes visible and selected, and a KeywordBatchAdd is built from key,
        /// plan, group and text and added to KeywordPanel. A DataType outside these five cases
        /// matches no case, so no input control is created.
        /// </summary>
        private void BatchWindow_Loaded(object sender, RoutedEventArgs e)
        {
            switch (MType)
            {
                case DataType.Phone:
                    TabItem_Phone.Visibility = Visibility.Visible;
                    TabControl_Main.SelectedItem = TabItem_Phone;
                    // The null check keeps a repeated Loaded from adding a second input control to
                    // the panel.
                    if (_PhoneBatch == null)
                    {
                        // ValidateEvent is wired here, so the window learns when the user finishes
                        // step one and can switch to step two.
                        _PhoneBatch = new PhoneBatchAdd(MKey, MPlanuuid,MGroupuuid, MTextValus)
                        {
                            ValidateEvent = PhoneBatchAdd_ValidateEvent
                        };
                        PhonePanel.Children.Add(_PhoneBatch);
                    }
                    break;
                case DataType.Sublink:
                    TabItem_Sublink.Visibility = Visibility.Visible;
                    TabControl_Main.SelectedItem = TabItem_Sublink;
                    if (_sublinkBatch == null)
                    {
                        _sublinkBatch = new SublinkBatchAdd(MKey, MPlanuuid,MGroupuuid, MTextValus)
                            {
                                ValidateEvent = SublinkBatchAdd_ValidateEvent
                            };
                        SublinkPanel.Children.Add(_sublinkBatch);
                    }
                    break;
                case DataType.Idea:
                    TabItem_Idea.Visibility = Visibility.Visible;
                    TabControl_Main.SelectedItem = TabItem_Idea;
                    if (_ideaBatch == null)
                    {
                        _ideaBatch = new IdeaBatchAdd(MKey, MPlanuuid,MGroupuuid, MTextValus)
                        {
                            ValidateEvent = IdeaBatchAdd_ValidateEvent
                        };
                        IdeaPanel.Children.Add(_ideaBatch);
                    }
                    break;
                case DataType.Keyword:
                    TabItem_Keyword.Visibility = Visibility.Visible;
                    TabControl_Main.SelectedItem = TabItem_Keyword;
                    if (_keywordBatch == null)
                    {
                        _keywordBatch = new KeywordBatchAdd(MKey, MPlanuuid,MGroupuuid, MTextValus)
                            {
                                ValidateEvent = KeywordBatchAdd_ValidateEvent
                            };
                        KeywordPanel.Children.Add(_keywordBatch);
                    }
                    break;
                case DataType.Group:
                    TabItem_Group.Visibility = Visibility.Visible;
                    TabControl_Main.SelectedItem = TabItem_Group;
                    if (_groupBatch == null)
                    {
                        // The group input control takes only key, plan and text. Unlike the other
                        // kinds it has no group scope.
                        _groupBatch = new GroupBatchAdd(MKey, MPlanuuid, MTextValus)
                            {
                                ValidateEvent = GroupBatchAdd_ValidateEvent
                            };
                        GroupPanel.Children.Add(_groupBatch);
                    }
                    break;
            }
        }

        /// <summary>
        /// Group step one to step two. The validation control is created once with its return and
        /// save callbacks wired; on every call its data is then overwritten from _groupBatch, so
        /// validating again after a return shows the current input.
        /// </summary>
        private void GroupBatchAdd_ValidateEvent()
        {
            ReturnResult = false;
            ThreadContext.BeginInvokeOnCheck(delegate
                {
                    Radio_Step1.IsChecked = false;
                    Radio_Step2.IsChecked = true;
                    if (_groupValidate == null)
                    {
                        _groupValidate = new GroupBatchValidate
                            {
                                ReturnEvent = GroupBatchAdd_ReturnEvent,
                                SaveEvent = GroupBatchAdd_SaveEvent
                            };
                    }
                    // Hands the key, source documents, error lines, insert/update lines and the
                    // IsSelect flag from the input control to the validation control.
                    _groupValidate.MKey = _groupBatch.mKey;
                    _groupValidate.DocumentList = _groupBatch.DocumentList;
                    _groupValidate.ErrorLines = _groupBatch.ErrorLines;
                    _groupValidate.GroupInsertLines = _groupBatch.GroupInsertLines;
                    _groupValidate.GroupUpdateLines = _groupBatch.GroupUpdateLines;
                    _groupValidate.PlanInsertLines = _groupBatch.PlanInsertLines;
                    _groupValidate.MIsSelect = _groupBatch.model.IsSelect;
                    // The group kind passes the plan tree selection, while the other kinds pass
                    // the group tree selection. An empty selection is not assigned, so
                    // selectedItems keeps whatever value the validation control already held.
                    if (_groupBatch.selectedPlanTreeItems.Count > 0)
                        _groupValidate.selectedItems = _groupBatch.selectedPlanTreeItems;

                    // Remove runs before Add, so the panel holds one control of the pair at a
                    // time.
                    GroupPanel.Children.Remove(_groupBatch);
                    GroupPanel.Children.Add(_groupValidate);
                }, this);
        }

        /// <summary>
        /// Back to step one: restores the step radios and puts the group input control back in
        /// place of the validation control.
        /// </summary>
        private void GroupBatchAdd_ReturnEvent()
        {
            ThreadContext.BeginInvokeOnCheck(delegate
                {
                    Radio_Step1.IsChecked = true;
                    Radio_Step2.IsChecked = false;
                    GroupPanel.Children.Remove(_groupValidate);
                    GroupPanel.Children.Add(_groupBatch);
                }, this);
        }

        /// <summary>
        /// Runs after the group validation control saves. ReturnResult becomes true before the
        /// prompt, so the caller sees a completed save whichever answer is given.
        /// </summary>
        private void GroupBatchAdd_SaveEvent()
        {
            ReturnResult = true;
            const string messageBoxText = "操作完成。";

            // MessageDialog.Show is called directly rather than through BeginInvokeOnCheck, and
            // its answer picks the branch. Yes closes the window; any other answer returns to the
            // input control.
            if (MessageBoxResult.Yes == MessageDialog.Show(messageBoxText + "是否退出编辑？", "批量操作", MessageBoxButton.YesNo))
            {
                ThreadContext.BeginInvokeOnCheck(delegate
                    {
                        Close();
                    }, this);
            }
            else
            {
                // Swaps the input control back so another batch can be entered in the same window.
                ThreadContext.BeginInvokeOnCheck(delegate
                    {
                        GroupPanel.Children.Remove(_groupValidate);
                        GroupPanel.Children.Add(_groupBatch);
                    }, this);
            }
        }

        /// <summary>
        /// Keyword step one to step two. It follows the group flow, but also passes keyword
        /// insert/update lines, group insert lines and the NeedReplace flag, and takes the
        /// selection from the group tree.
        /// </summary>
        private void KeywordBatchAdd_ValidateEvent()
        {
            ReturnResult = false;
            ThreadContext.BeginInvokeOnCheck(delegate
            {
                Radio_Step1.IsChecked = false;
                Radio_Step2.IsChecked = true;
                if (_keywordValidate == null)
                {
                    _keywordValidate = new KeywordBatchValidate
                    {
                        ReturnEvent = KeywordBatchAdd_ReturnEvent,
                        SaveEvent = KeywordBatchAdd_SaveEvent
                    };
                }
                _keywordValidate.MKey = _keywordBatch.mKey;
                _keywordValidate.DocumentList = _keywordBatch.DocumentList;
                _keywordValidate.ErrorLines = _keywordBatch.ErrorLines;
                _keywordValidate.KeywordInsertLines = _keywordBatch.KeywordInsertLines;
                _keywordValidate.KeywordUpdateLines = _keywordBatch.KeywordUpdateLines;
                _keywordValidate.GroupInsertLines = _keywordBatch.GroupInsertLines;
                _keywordValidate.PlanInsertLines = _keywordBatch.PlanInsertLines;
                _keywordValidate.MIsSelect = _keywordBatch.model.IsSelect;
                // NeedReplace is handed on for the keyword, idea, sublink and phone kinds; the
                // group handler does not pass it.
                _keywordValidate.MNeedReplace = _keywordBatch.model.NeedReplace;
                if (_keywordBatch.selectedGroupTreeItems.Count > 0)
                    _keywordValidate.selectedItems = _keywordBatch.selectedGroupTreeItems;
                // Keeps one keyword control in the panel at a time, as in the other kinds.
                KeywordPanel.Children.Remove(_keywordBatch);
                KeywordPanel.Children.Add(_keywordValidate);
            }, this);
        }

        /// <summary>
        /// Back to step one for keywords: resets the radios and swaps the input control back in.
        /// </summary>
        private void KeywordBatchAdd_ReturnEvent()
        {
            ThreadContext.BeginInvokeOnCheck(delegate
            {
                Radio_Step1.IsChecked = true;
                Radio_Step2.IsChecked = false;
                KeywordPanel.Children.Remove(_keywordValidate);
                KeywordPanel.Children.Add(_keywordBatch);
            }, this);
        }

        /// <summary>
        /// Keyword save: marks the result and asks whether to close. Yes closes the window;
        /// otherwise the keyword input control is shown again.
        /// </summary>
        private void KeywordBatchAdd_SaveEvent()
        {
            ReturnResult = true;
            const string messageBoxText = "操作完成。";

            if (MessageBoxResult.Yes == MessageDialog.Show(messageBoxText + "是否退出编辑？", "批量操作", MessageBoxButton.YesNo))
            {
                ThreadContext.BeginInvokeOnCheck(delegate
                {
                    Close();
                }, this);
            }
            else
            {
                ThreadContext.BeginInvokeOnCheck(delegate
                {
                    KeywordPanel.Children.Remove(_keywordValidate);
                    KeywordPanel.Children.Add(_keywordBatch);
                }, this);
            }
        }

        /// <summary>
        /// Idea step one to step two. It passes idea insert/update lines along with group and plan
        /// insert lines, the IsSelect and NeedReplace flags, and a non-empty group tree selection.
        /// </summary>
        private void IdeaBatchAdd_ValidateEvent()
        {
            ReturnResult = false;
            ThreadContext.BeginInvokeOnCheck(delegate
                {
                    Radio_Step1.IsChecked = false;
                    Radio_Step2.IsChecked = true;
                    if (_ideaValidate == null)
                    {
                        _ideaValidate = new IdeaBatchValidate
                            {
                                ReturnEvent = IdeaBatchAdd_ReturnEvent,
                                SaveEvent = IdeaBatchAdd_SaveEvent
                            };
                    }
                    // MKey comes from the input control's mKey rather than from this window's
                    // MKey.
                    _ideaValidate.MKey = _ideaBatch.mKey;
                    _ideaValidate.DocumentList = _ideaBatch.DocumentList;
                    _ideaValidate.ErrorLines = _ideaBatch.ErrorLines;
                    _ideaValidate.IdeaInsertLines = _ideaBatch.IdeaInsertLines;
                    _ideaValidate.IdeaUpdateLines = _ideaBatch.IdeaUpdateLines;
                    _ideaValidate.GroupInsertLines = _ideaBatch.GroupInsertLines;
                    _ideaValidate.PlanInsertLines = _ideaBatch.PlanInsertLines;
                    _ideaValidate.MIsSelect = _ideaBatch.model.IsSelect;
                    _ideaValidate.MNeedReplace = _ideaBatch.model.NeedReplace;
                    if (_ideaBatch.selectedGroupTreeItems.Count > 0)
                        _ideaValidate.selectedItems = _ideaBatch.selectedGroupTreeItems;
                    IdeaPanel.Children.Remove(_ideaBatch);
                    IdeaPanel.Children.Add(_ideaValidate);
                }, this);
        }

        /// <summary>
        /// Back to step one for ideas: resets the radios and swaps the idea input control back in.
        /// </summary>
        private void IdeaBatchAdd_ReturnEvent()
        {
            ThreadContext.BeginInvokeOnCheck(delegate
                {
                    Radio_Step1.IsChecked = true;
                    Radio_Step2.IsChecked = false;
                    IdeaPanel.Children.Remove(_ideaValidate);
                    IdeaPanel.Children.Add(_ideaBatch);
                }, this);
        }

        /// <summary>
        /// Idea save: sets ReturnResult, then either closes or puts the idea input control back,
        /// depending on the dialog answer.
        /// </summary>
        private void IdeaBatchAdd_SaveEvent()
        {
            ReturnResult = true;
            const string messageBoxText = "操作完成。";

            if (MessageBoxResult.Yes == MessageDialog.Show(messageBoxText + "是否退出编辑？", "批量操作", MessageBoxButton.YesNo))
            {
                ThreadContext.BeginInvokeOnCheck(delegate
                    {
                        Close();
                    }, this);
            }
            else
            {
                ThreadContext.BeginInvokeOnCheck(delegate
                    {
                        IdeaPanel.Children.Remove(_ideaValidate);
                        IdeaPanel.Children.Add(_ideaBatch);
                    }, this);
            }
        }

        /// <summary>
        /// Sublink step one to step two. It hands over sublink insert/update lines, group and plan
        /// insert lines, both flags, and a non-empty group tree selection.
        /// </summary>
        private void SublinkBatchAdd_ValidateEvent()
        {
            ReturnResult = false;
            ThreadContext.BeginInvokeOnCheck(delegate
                {
                    Radio_Step1.IsChecked = false;
                    Radio_Step2.IsChecked = true;
                    if (_sublinkValidate == null)
                    {
                        _sublinkValidate = new SublinkBatchValidate
                            {
                                ReturnEvent = SublinkBatchAdd_ReturnEvent,
                                SaveEvent = SublinkBatchAdd_SaveEvent
                            };
                    }
                    // Each assignment overwrites what an earlier validation round left in the
                    // reused control.
                    _sublinkValidate.MKey = _sublinkBatch.mKey;
                    _sublinkValidate.DocumentList = _sublinkBatch.DocumentList;
                    _sublinkValidate.ErrorLines = _sublinkBatch.ErrorLines;
                    _sublinkValidate.SublinkInsertLines = _sublinkBatch.SublinkInsertLines;
                    _sublinkValidate.SublinkUpdateLines = _sublinkBatch.SublinkUpdateLines;
                    _sublinkValidate.GroupInsertLines = _sublinkBatch.GroupInsertLines;
                    _sublinkValidate.PlanInsertLines = _sublinkBatch.PlanInsertLines;
                    _sublinkValidate.MIsSelect = _sublinkBatch.model.IsSelect;
                    _sublinkValidate.MNeedReplace = _sublinkBatch.model.NeedReplace;
                    if (_sublinkBatch.selectedGroupTreeItems.Count > 0)
                        _sublinkValidate.selectedItems = _sublinkBatch.selectedGroupTreeItems;
                    SublinkPanel.Children.Remove(_sublinkBatch);
                    SublinkPanel.Children.Add(_sublinkValidate);
                }, this);
        }

        /// <summary>
        /// Back to step one for sublinks: resets the radios and swaps the input control back in.
        /// </summary>
        private void SublinkBatchAdd_ReturnEvent()
        {
            ThreadContext.BeginInvokeOnCheck(delegate
                {
                    Radio_Step1.IsChecked = true;
                    Radio_Step2.IsChecked = false;
                    SublinkPanel.Children.Remove(_sublinkValidate);
                    SublinkPanel.Children.Add(_sublinkBatch);
                }, this);
        }

        /// <summary>
        /// Sublink save: sets ReturnResult, then either closes or swaps the sublink input control
        /// back, depending on the dialog answer.
        /// </summary>
        private void SublinkBatchAdd_SaveEvent()
        {
            ReturnResult = true;
            const string messageBoxText = "操作完成。";

            if (MessageBoxResult.Yes == MessageDialog.Show(messageBoxText + "是否退出编辑？", "批量操作", MessageBoxButton.YesNo))
            {
                ThreadContext.BeginInvokeOnCheck(delegate
                    {
                        Close();
                    }, this);
            }
            else
            {
                ThreadContext.BeginInvokeOnCheck(delegate
                    {
                        SublinkPanel.Children.Remove(_sublinkValidate);
                        SublinkPanel.Children.Add(_sublinkBatch);
                    }, this);
            }
        }

        /// <summary>
        /// Phone step one to step two. It hands over phone insert/update lines, group and plan
        /// insert lines, both flags, and a non-empty group tree selection.
        /// </summary>
        private void PhoneBatchAdd_ValidateEvent()
        {
            ReturnResult = false;
            ThreadContext.BeginInvokeOnCheck(delegate
            {
                Radio_Step1.IsChecked = false;
                Radio_Step2.IsChecked = true;
                if (_PhoneValidate == null)
                {
                    _PhoneValidate = new PhoneBatchValidate
                    {
                        ReturnEvent = PhoneBatchAdd_ReturnEvent,
                        SaveEvent = PhoneBatchAdd_SaveEvent
                    };
                }
                // The validation control receives values only from _PhoneBatch, which was created
                // when the Phone tab loaded.
                _PhoneValidate.MKey = _PhoneBatch.mKey;
                _PhoneValidate.DocumentList = _PhoneBatch.DocumentList;
                _PhoneValidate.ErrorLines = _PhoneBatch.ErrorLines;
                _PhoneValidate.PhoneInsertLines = _PhoneBatch.PhoneInsertLines;
                _PhoneValidate.PhoneUpdateLines = _PhoneBatch.PhoneUpdateLines;
                _PhoneValidate.GroupInsertLines = _PhoneBatch.GroupInsertLines;
                _PhoneValidate.PlanInsertLines = _PhoneBatch.PlanInsertLines;
                _PhoneValidate.MIsSelect = _PhoneBatch.model.IsSelect;
                _PhoneValidate.MNeedReplace = _PhoneBatch.model.NeedReplace;
                if (_PhoneBatch.selectedGroupTreeItems.Count > 0)
                    _PhoneValidate.selectedItems = _PhoneBatch.selectedGroupTreeItems;
                // Swaps the input control out and the validation control in, keeping one phone
                // control in PhonePanel at a time.
                PhonePanel.Children.Remove(_PhoneBatch);
                PhonePanel.Children.Add(_PhoneValidate);
            }, this);
        }

        /// <summary>
        /// Back to step one for phones: resets the radios and swaps the phone input control back
        /// in.
        /// </summary>
        private void PhoneBatchAdd_ReturnEvent()
        {
            ThreadContext.BeginInvokeOnCheck(delegate
            {
                Radio_Step1.IsChecked = true;
                Radio_Step2.IsChecked = false;
                PhonePanel.Children.Remove(_PhoneValidate);
                PhonePanel.Children.Add(_PhoneBatch);
            }, this);
        }

        /// <summary>
        /// Phone save: sets ReturnResult to true before prompting, then either closes the window or
        /// swaps the phone input control back into PhonePanel.
        /// </summary>
        private void PhoneBatchAdd_SaveEvent()
        {
            ReturnResult = true;
            const string messageBoxText = "操作完成。";

            if (MessageBoxResult.Yes == MessageDialog.Show(messageBoxText + "是否退出编辑？", "批量操作", MessageBoxButton.YesNo))
            {
                ThreadContext.BeginInvokeOnCheck(delegate
                {
                    Close();
                }, this);
            }
            else
            {
                ThreadContext.BeginInvokeOnCheck(delegate
                {
                    PhonePanel.Children.Remove(_PhoneValidate);
                    PhonePanel.Children.Add(_PhoneBatch);
                }, this);
            }
        }
    }
}
