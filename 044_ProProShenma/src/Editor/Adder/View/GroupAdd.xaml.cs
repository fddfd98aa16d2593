/*
 * Dialog that collects an ad group's plan, name, bid, delivery platforms and negative keywords,
 * then submits the group through BGroup.GroupAdd. InitData ties the controls to an MGroupAdd model
 * with bindings built in code. The Loaded handler fills the plan list, so the plan combo box has
 * items only after the window loads. Save and Continue run the same checks, build a VGroup and
 * hand it to BGroup.GroupAdd with AddCallback, which updates the tree according to the reported
 * state. Continue also opens KeywordAdd for the new group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Shapes;
using Pro.ProjectInterfaces;
using Pro.ProShenma.Manager;
using Pro.Common;
using Pro.ProShenma.Editor.Model;
using Pro.Model.Shenma;
using Pro.Bll;
using Pro.Model;
using Pro.Bll.Shenma;
using Pro.ProShenma.Editor.Advanced.View;
using Pro.Model.Enum;

namespace Pro.ProShenma.Editor.Adder.View
{
    /// <summary>
    /// GroupAdd.xaml 的交互逻辑
    /// </summary>
    public partial class GroupAdd : FixedWindow
    {
        public bool IsContinue;
        /// <summary>
        /// Set to true when a group was submitted and to false on cancel, so the opener can tell
        /// whether to refresh.
        /// </summary>
        public bool ReturnResult;

        MGroupAdd model= new MGroupAdd();
        DBKey mKey = new DBKey();
        /// <summary>
        /// Plan to preselect when the window loads; an empty value leaves the plan combo box
        /// unselected.
        /// </summary>
        string mPlanUuid= "";

        /// <summary>
        /// The key and plan uuid are stored before InitializeComponent, so the Loaded handler can
        /// read them.
        /// </summary>
        public GroupAdd(DBKey key, string planuuid)
        {
            mKey = key;
            mPlanUuid = planuuid;
            InitializeComponent();
            InitData();
            InitFormControlEvent();
        }

        private void InitFormControlEvent()
        {
            Loaded += GroupAdd_Loaded;
            Button_Save.Click += Button_Save_Click;
            Button_Cancle.Click += Button_Cancle_Click;
            Button_Contine.Click += Button_Contine_Click;
            Button_NegativeKeyword.Click += Button_NegativeKeyword_Click;
        }

        /// <summary>
        /// Sets every binding between controls and the model. The platform list starts with PC, iOS
        /// and Android all selected.
        /// </summary>
        private void InitData()
        {
            // Plan items expose Value and Text; SelectedValue therefore holds the plan's Value,
            // which is later compared with mPlanUuid and passed to VGroup.Create.
            ComboBox_Plan.SelectedValuePath = "Value";
            ComboBox_Plan.DisplayMemberPath = "Text";
            ComboBox_AdPlatformOS.ItemsSource = BGroup.GeAdPlatformOSComCheckBoxSource();
            ComboBox_AdPlatformOS.SelectedList = new List<object>()
            {
                ShenmaEnum.AdPlatform.PC,
                ShenmaEnum.AdPlatform.MobileIos,
                ShenmaEnum.AdPlatform.MobileAndroid,
            };

            BindingOperations.SetBinding(ComboBox_Plan, ComboBox.ItemsSourceProperty, new Binding()
            {
                Source = this.model,
                Path = new PropertyPath("PlanSource")
            });

            BindingOperations.SetBinding(ComboBox_Plan, Selector.SelectedValueProperty, new Binding()
            {
                Source = this.model,
                Path = new PropertyPath("SelectPlanValue"),
            });

            BindingOperations.SetBinding(ComboBox_Plan, Selector.SelectedItemProperty, new Binding()
            {
                Source = this.model,
                Path = new PropertyPath("SelectPlanItem"),
            });


            // Two-way binding so typed text reaches model.Price through
            // StringToDoubleConverter.ConvertBack, where empty text becomes 0.
            BindingOperations.SetBinding(TextBox_Price, TextBox.TextProperty, new Binding()
            {
                Source = this.model,
                Path = new PropertyPath("Price"),
                Converter=new StringToDoubleConverter(),
                Mode= BindingMode.TwoWay
            });

            // Here the model is the binding target and the TextBox is the source, so the model's
            // dependency property Name follows the typed group name in both directions.
            BindingOperations.SetBinding(this.model, MGroupAdd.NameProperty, new Binding()
            {
                Source = this.TextBox_Name,
                Path = new PropertyPath("Text"),
                Mode= BindingMode.TwoWay
            });

            BindingOperations.SetBinding(Label_Error, ContentControl.ContentProperty, new Binding()
            {
                Source = this.model,
                Path = new PropertyPath("ErrorMessage"),
                
            });

            Binding binding1 = new Binding("NegativeKeyword")
            {
                Source = this.model,
            };

            Binding binding2 = new Binding("ExactNegativeKeyword")
            {
                Source = this.model,
            };
            // The button caption is built from both negative keyword lists at once. It is one-way
            // because the lists change only through the editor dialog.
            MultiBinding multiBinding1 = new MultiBinding();
            multiBinding1.Bindings.Add(binding1);
            multiBinding1.Bindings.Add(binding2);
            multiBinding1.Mode = BindingMode.OneWay;
            multiBinding1.Converter = new NegativeWordsConverter();
            

            BindingOperations.SetBinding(Button_NegativeKeyword, ContentControl.ContentProperty, multiBinding1);



        }


        #region 添加按钮点击事件

        /// <summary>
        /// Does the same as Save, then opens KeywordAdd for the new group and refreshes the keyword
        /// view if that dialog reports success.
        /// </summary>
        private void Button_Contine_Click(object sender, RoutedEventArgs e)
        {
            // Both checks are needed because SelectedValue can be null even when an item is
            // selected.
            if (ComboBox_Plan.SelectedIndex == -1 || ComboBox_Plan.SelectedValue == null)
            {
                model.ErrorMessage = "请选择一个计划";
                return;
            }

            // Checks the raw text rather than model.Price, since empty text converts to 0 and
            // would look like a valid bid.
            if (string.IsNullOrEmpty(this.TextBox_Price.Text))
            {
                model.ErrorMessage = "请填写单元出价";
                return;
            }

            int Mobile_ios = 0;
            int Mobile_android = 0;
            int Pc = 0;

            if (this.ComboBox_AdPlatformOS.SelectedList.Contains(ShenmaEnum.AdPlatform.MobileIos))
            {
                Mobile_ios = Convert.ToInt16(ShenmaEnum.AdPlatform.MobileIos);
            }

            if (this.ComboBox_AdPlatformOS.SelectedList.Contains(ShenmaEnum.AdPlatform.MobileAndroid))
            {
                Mobile_android = Convert.ToInt16(ShenmaEnum.AdPlatform.MobileAndroid);
            }

            if (this.ComboBox_AdPlatformOS.SelectedList.Contains(ShenmaEnum.AdPlatform.PC))
            {
                Pc = Convert.ToInt16(ShenmaEnum.AdPlatform.PC);
            }

            // Adds up the enum values of the checked platforms and casts the sum to AdPlatform. A
            // sum of zero means no platform was checked.
            int systemtype = Mobile_ios + Mobile_android + Pc;
            if (systemtype == 0)
            {
                model.ErrorMessage = "请选择一个投放系统";
                return;
            }

            ShenmaEnum.AdPlatform adPlatformOS = (ShenmaEnum.AdPlatform)systemtype;



            VGroup adgroup = new VGroup();
            // The plan Value is passed as a string together with the plan Id. The fourth argument
            // is a fixed 0, and the status starts as Normal.
            adgroup.Create(this.model.SelectPlanItem.Value.ToString(), this.model.SelectPlanItem.Id, model.Name, 0, adPlatformOS, model.NegativeKeyword, model.ExactNegativeKeyword, model.Price, ShenmaEnum.Status.Normal);
            // The outcome is handled later in AddCallback, not here.
            BGroup.GroupAdd(mKey, adgroup, new AsyncCallback(AddCallback));

            this.ReturnResult = true;
            this.Close();
            // KeywordAdd is opened with the uuids read from adgroup right after GroupAdd is
            // called, without waiting for AddCallback.
            var addwindow = new KeywordAdd(mKey, adgroup.Planuuid, adgroup.Groupuuid);
            // Owned by the main window, because this dialog has already been closed.
            addwindow.Owner = Application.Current.MainWindow;
            addwindow.ShowDialog();
            if (addwindow.ReturnResult)
            {
                MainManager.FreshDisplay(this.mKey, DataType.Keyword, ShenmaGlobal.FilterArgs, true);
            }
        }

        private void Button_Cancle_Click(object sender, RoutedEventArgs e)
        {
            this.ReturnResult = false;
            this.Close();
        }

        /// <summary>
        /// Checks the plan, the bid text and at least one platform in that order. The first failure
        /// is shown in Label_Error through model.ErrorMessage.
        /// </summary>
        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            if (ComboBox_Plan.SelectedIndex == -1 || ComboBox_Plan.SelectedValue == null)
            {
                model.ErrorMessage = "请选择一个计划";
                return;
            }

            if (string.IsNullOrEmpty(this.TextBox_Price.Text))
            {
                model.ErrorMessage = "请填写单元出价";
                return;
            }

            int Mobile_ios = 0;
            int Mobile_android = 0;
            int Pc = 0;

            if (this.ComboBox_AdPlatformOS.SelectedList.Contains(ShenmaEnum.AdPlatform.MobileIos))
            {
                Mobile_ios = Convert.ToInt16(ShenmaEnum.AdPlatform.MobileIos);
            }

            if (this.ComboBox_AdPlatformOS.SelectedList.Contains(ShenmaEnum.AdPlatform.MobileAndroid))
            {
                Mobile_android = Convert.ToInt16(ShenmaEnum.AdPlatform.MobileAndroid);
            }

            if (this.ComboBox_AdPlatformOS.SelectedList.Contains(ShenmaEnum.AdPlatform.PC))
            {
                Pc = Convert.ToInt16(ShenmaEnum.AdPlatform.PC);
            }

            int systemtype = Mobile_ios + Mobile_android + Pc;
            if (systemtype == 0)
            {
                model.ErrorMessage = "请选择一个投放系统";
                return;
            }
            ShenmaEnum.AdPlatform adPlatformOS = (ShenmaEnum.AdPlatform)systemtype;

            VGroup adgroup = new VGroup();
            adgroup.Create(this.model.SelectPlanItem.Value.ToString(), this.model.SelectPlanItem.Id, model.Name, 0, adPlatformOS, model.NegativeKeyword, model.ExactNegativeKeyword, model.Price, ShenmaEnum.Status.Normal);
            BGroup.GroupAdd(mKey, adgroup, new AsyncCallback(AddCallback));
            this.ReturnResult = true;
            this.Close();


        }

        /// <summary>
        /// The result travels in AsyncState as an InsertAsyncCallbackEventResult. Its Tag carries
        /// the MGroup for the success and repeat cases.
        /// </summary>
        private void AddCallback(IAsyncResult ar)
        {
            var result = ar.AsyncState as InsertAsyncCallbackEventResult;

            switch (result.State)
            {
                case MyAsyncCallbackModel.StateType.Suscess:

                    Pro.Model.Shenma.MGroup mgroup = result.Tag as Pro.Model.Shenma.MGroup;
                    if (mgroup!=null)
                    {
                        // On success the new group is added under the key's tree, with BGroup
                        // delegates supplying its children and flag.
                        TreeViewManager.AddGroup(mKey, mgroup, BGroup.GetGroupChildren, BGroup.SetGroupFlag);
                    }

                    break;
                case MyAsyncCallbackModel.StateType.Repeat:
                    Pro.Model.Shenma.MGroup mgroup1 = result.Tag as Pro.Model.Shenma.MGroup;
                    if (mgroup1 != null)
                    {
                        // On a repeat, the plan is checked for repeats again and the group's
                        // binding data is added.
                        BGroup.RepeatValidation(mKey, new List<string>() { mgroup1.Planuuid });
                        BGroup.BindingDataAdd(mKey, new List<string>() { mgroup1.Groupuuid });
                    }
                    break;
                case MyAsyncCallbackModel.StateType.Failure:
                    // On failure the main tree is cleared and rebuilt from the root view, so it
                    // matches stored data again.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    break;
                default:
                    break;
            }
        }
        #endregion

        /// <summary>
        /// The model keeps both keyword lists as JSON strings. They are deserialized for the editor
        /// and serialized back only when the editor returns true, so cancelling leaves them
        /// unchanged.
        /// </summary>
        private void Button_NegativeKeyword_Click(object sender, RoutedEventArgs e)
        {
            NegativeKeywordEditor newwindow = new NegativeKeywordEditor(MyJson.Deserialize<List<string>>(this.model.NegativeKeyword), MyJson.Deserialize<List<string>>(this.model.ExactNegativeKeyword), false);
            newwindow.Owner = this;
            bool? reuslt = newwindow.ShowDialog();
            if (reuslt == true)
            {
                this.model.NegativeKeyword = MyJson.SerializeObject(newwindow.NegativeKeyWord);
                this.model.ExactNegativeKeyword = MyJson.SerializeObject(newwindow.ExactNegativeKeyWord);
            }
        }

        #region StringLengthConverter字符串长度转换器
        /// <summary>
        /// Counts the bytes of the trimmed text under Encoding.Default, not its characters. For
        /// example, "  ab " becomes "ab", which is 2 bytes. A null value yields the string "0".
        /// </summary>
        public class StringLengthConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                if (value == null)
                {
                    return "0";
                }

                string str = value.ToString();

                return System.Text.Encoding.Default.GetBytes(str.Trim()).Length;
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }
        #endregion

        #region StringToDoubleConverter
        public class StringToDoubleConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return value;
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                if (string.IsNullOrEmpty(value.ToString()))
                {
                    return (double)0;
                }

                double result= MyConvert.ToDouble(value);
                
                return result;
            }
        }

        #endregion

        #region GroupAdd_Loaded
        void GroupAdd_Loaded(object sender, RoutedEventArgs e)
        {
            // The plan list is loaded for the current key and assigned to the model, and the bound
            // combo box shows it.
            this.model.PlanSource = BPlan.GetPlanComboBoxSource(this.mKey);
            if (!string.IsNullOrEmpty(mPlanUuid))
            {
                // FirstOrDefault returns null when no plan matches, and the combo box then stays
                // unselected.
                this.ComboBox_Plan.SelectedItem = this.model.PlanSource.FirstOrDefault(item => item.Value.Equals(mPlanUuid));
            }

            // The name box is limited to 30, and the same limit is put in the model's TotalCount
            // as text.
            this.TextBox_Name.TextMaxLength = 30;
            this.model.TotalCount = "30";
        }

        #endregion



    }
}
