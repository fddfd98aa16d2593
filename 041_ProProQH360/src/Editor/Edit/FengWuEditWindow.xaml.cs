/*
 * Edits one VFengWu record in a dialog that shows only the tab and editor control matching the
 * record's Type. When the window loads, the record is handed to that control and all other tabs
 * are collapsed. On Save, the selected tab index decides which control's model list is read and
 * validated. A failed check shows its message and keeps the window open. Input that passes is
 * serialized to JSON into the Content of a copied record and sent through an edit command limited
 * to the Content column.
 */
using System.Windows;
using Pro.API.QH360.Model;
using Pro.Bll.QH360.Validate;
using Pro.Error;
using Pro.Model;
using Pro.Model.QH360;
using Pro.Common;
using Pro.Model.Enum.QH360Enum;
using Pro.ProjectInterfaces;
using Pro.ProQH360.Command;
using System.Windows.Controls;
using System.Collections.Generic;
using Pro.ProQH360.Editor.Grid.Point;

namespace Pro.ProQH360.Editor.Edit
{
    /// <summary>
    /// FengWuEditWindow.xaml 的交互逻辑
    /// </summary>
    public partial class FengWuEditWindow : FixedWindow
    {
        /// <summary>
        /// Set to true only after Save has run, and to false on Cancel or when no record was given;
        /// it stays at its default false if the window is closed any other way.
        /// </summary>
        public bool ReturnResult;
        /// <summary>
        /// These four lists hold the editor output last read in Button_Save_Click; Save reads only
        /// the one whose kind matches the record's Type.
        /// </summary>
        private List<FW_Windows> windows_list;
        private List<FW_Guides> guides_list;
        private List<FW_Lists> lists_list;
        private List<FW_Links> links_list;
        private DBKey mKey = new DBKey();
        /// <summary>
        /// The key and record are only stored here; the record is pushed into the editor controls
        /// later, in the Loaded handler.
        /// </summary>
        public FengWuEditWindow(DBKey key, VFengWu fengwu)
        {
            mKey = key;
            _fengwu = fengwu;
            InitializeComponent();
            this.Button_Save.Click += Button_Save_Click;
            this.Button_Cancel.Click += Button_Cancle_Click;
            this.Loaded += FengWuAddDefault_Loaded;
        }

        private VFengWu _fengwu;

        private void FengWuAddDefault_Loaded(object sender, RoutedEventArgs e)
        {
            InitBinding();
        }

        private void InitBinding()
        {
            // With no record, no control receives data and SetTabVisible is never called, so the
            // tabs keep the visibility set in the XAML.
            if (_fengwu == null) return;
            // Only the control matching Type gets the record through Fw; the other three are left
            // without one.
            switch (_fengwu.Type)
            {
                case FengWuType.Windows:
                    Controls_FengWuWindow.Fw = _fengwu;
                    break;
                case FengWuType.Guides:
                    Controls_FengWuNavigate.Fw = _fengwu;
                    break;
                case FengWuType.Lists:
                    Controls_FengWuList.Fw = _fengwu;
                    break;
                case FengWuType.Links:
                    Controls_FengWuLink.Fw = _fengwu;
                    break;
                default:
                    break;
            }
            SetTabVisible();
        }

        private void SetTabVisible()
        {
            // Everything is collapsed first so that at most one tab and control pair is visible
            // afterwards; a Type outside the four cases leaves none visible.
            this.Tab_FengWuWindow.Visibility = System.Windows.Visibility.Collapsed;
            this.Tab_FengWuNavigate.Visibility = System.Windows.Visibility.Collapsed;
            this.Tab_FengWuList.Visibility = System.Windows.Visibility.Collapsed;
            this.Tab_FengWuLink.Visibility = System.Windows.Visibility.Collapsed;
            this.Controls_FengWuWindow.Visibility = System.Windows.Visibility.Collapsed;
            this.Controls_FengWuNavigate.Visibility = System.Windows.Visibility.Collapsed;
            this.Controls_FengWuList.Visibility = System.Windows.Visibility.Collapsed;
            this.Controls_FengWuLink.Visibility = System.Windows.Visibility.Collapsed;
            switch (_fengwu.Type)
            {
                case FengWuType.Windows:
                    // These indices must match the cases in Button_Save_Click: 0 windows, 1
                    // guides, 2 lists, 3 links.
                    this.TabControl_FengWu.SelectedIndex = 0;
                    this.Tab_FengWuWindow.Visibility = System.Windows.Visibility.Visible;
                    this.Controls_FengWuWindow.Visibility = System.Windows.Visibility.Visible;
                    break;
                case FengWuType.Guides:
                    this.TabControl_FengWu.SelectedIndex = 1;
                    this.Tab_FengWuNavigate.Visibility = System.Windows.Visibility.Visible;
                    this.Controls_FengWuNavigate.Visibility = System.Windows.Visibility.Visible;
                    break;
                case FengWuType.Lists:
                    this.TabControl_FengWu.SelectedIndex = 2;
                    this.Tab_FengWuList.Visibility = System.Windows.Visibility.Visible;
                    this.Controls_FengWuList.Visibility = System.Windows.Visibility.Visible;
                    break;
                case FengWuType.Links:
                    this.TabControl_FengWu.SelectedIndex = 3;
                    this.Tab_FengWuLink.Visibility = System.Windows.Visibility.Visible;
                    this.Controls_FengWuLink.Visibility = System.Windows.Visibility.Visible;
                    break;
                default:
                    break;
            }
        }

        private void Button_Cancle_Click(object sender, RoutedEventArgs e)
        {
            ReturnResult = false;
            this.Close();
        }

        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            ValidResult validResult;
            // The selected tab, not _fengwu.Type, decides which control is validated;
            // SetTabVisible keeps the two in step. For example, Type Lists sets index 2, so
            // ValidateLists checks Controls_FengWuList's output.
            int index = this.TabControl_FengWu.SelectedIndex;
            switch (index)
            {
                case 0://窗口
                    windows_list = this.Controls_FengWuWindow.GetFwModel();
                    validResult = FengWuValidate.ValidateWindows(windows_list);
                    // Returning here keeps the window open and leaves ReturnResult unchanged, so
                    // the user can correct the input and save again.
                    if (validResult.IsError)
                    {
                        this.Label_Error.Text = validResult.Message;
                        return;
                    }
                    break;
                case 1://导航栏
                    guides_list = this.Controls_FengWuNavigate.GetFwModel();
                    validResult = FengWuValidate.ValidateGuides(guides_list);
                    if (validResult.IsError)
                    {
                        this.Label_Error.Text = validResult.Message;
                        return;
                    }
                    break;
                case 2://列表型
                    lists_list = this.Controls_FengWuList.GetFwModel();
                    // Unlike the other three checks, the list check also takes the control's
                    // ValidateDes value.
                    validResult = FengWuValidate.ValidateLists(lists_list, this.Controls_FengWuList.ValidateDes);
                    if (validResult.IsError)
                    {
                        this.Label_Error.Text = validResult.Message;
                        return;
                    }
                    break;
                case 3://跳转链接
                    links_list = this.Controls_FengWuLink.GetFwModel();
                    validResult = FengWuValidate.ValidateLinks(links_list);
                    if (validResult.IsError)
                    {
                        this.Label_Error.Text = validResult.Message;
                        return;
                    }
                    break;
                // Any other index skips validation and goes straight on to the save step.
                default:
                    break;
            }
            //校验通过
            if (_fengwu == null)
            {
                // Without a record there is nothing to copy, so nothing is saved and the caller
                // sees false.
                ReturnResult = false;
                this.Close();
                return;
            }
            // Only the Content column is passed, so the edit command is limited to that field.
            Save(new EFengWu[] { EFengWu.Content });
            ReturnResult = true;
            this.Close();
        }
        private void Save(params EFengWu[] columns)
        {
            // A new VFengWu is filled from _fengwu through Copy, and Content is set on this new
            // object, not on _fengwu.
            VFengWu data = new VFengWu();
            data.Copy(_fengwu);
            switch (_fengwu.Type)
            {
                case FengWuType.Windows:
                    // A null or empty list leaves Content as Copy set it, so the existing content
                    // is sent unchanged.
                    if (windows_list != null && windows_list.Count > 0)
                    {
                        data.Content = MyJson.SerializeObject(windows_list);
                    }
                    break;
                case FengWuType.Guides:
                    if (guides_list != null && guides_list.Count > 0)
                    {
                        data.Content = MyJson.SerializeObject(guides_list);
                    }
                    break;
                case FengWuType.Lists:
                    if (lists_list != null && lists_list.Count > 0)
                    {
                        data.Content = MyJson.SerializeObject(lists_list);
                    }
                    break;
                case FengWuType.Links:
                    if (links_list != null && links_list.Count > 0)
                    {
                        data.Content = MyJson.SerializeObject(links_list);
                    }
                    break;
            }
            // Sends the copy and the column list to the edit command for DataType.QH360FengWu.
            MiredorCommands.EditComand<VFengWu, EFengWu[]>(DataType.QH360FengWu, data, columns);
        }
    }
}
