/*
 * A WPF DependencyObject that holds the values of a price form as dependency properties, so
 * controls can bind to them and get change notification. The properties fall into groups of one
 * bool flag with one or more string values: current price, change rate over the last hour, and a
 * time-period group. There is also a label string and a list of MyItem entries. Each CLR property
 * only wraps GetValue and SetValue, so a binding reads and writes the registered property directly
 * and skips any code placed in these accessors.
 */
using System.Collections.Generic;
using System.Windows;
using Pro.Common;
using Pro.Model.Common;


namespace Pro.ProBiddingAd.Shenma.Model
{
    public class MPrice:DependencyObject
    {
        /// <summary>
        /// 拆分数字
        /// </summary>
        public string Lab_Word
        {
            // Read through MyConvert.ToString instead of a plain cast, unlike the other string
            // properties here.
            get { return MyConvert.ToString(GetValue(Lab_WordProperty)); }
            set { SetValue(Lab_WordProperty, value); }
        }
        /// <summary>
        /// The registered name must match the wrapper's name for XAML bindings to resolve; the
        /// default is the string "0", not empty.
        /// </summary>
        public static readonly DependencyProperty Lab_WordProperty = DependencyProperty.Register("Lab_Word", typeof(string), typeof(MPrice), new PropertyMetadata("0"));
        
        //今日自动出价：当前价
        public bool Rad_Original
        {
            // The direct bool cast cannot meet null, because the property is registered as bool
            // with a default of false.
            get { return (bool)GetValue(Rad_OriginalProperty); }
            set { SetValue(Rad_OriginalProperty, value); }
        }
        public static readonly DependencyProperty Rad_OriginalProperty = DependencyProperty.Register("Rad_Original", typeof(bool), typeof(MPrice), new PropertyMetadata(false));

        public string TBox_Original
        {
            // Returns null only if null was set explicitly, since the registered default is
            // string.Empty.
            get { return (string)GetValue(TBox_OriginalProperty); }
            set { SetValue(TBox_OriginalProperty, value); }
        }
        public static readonly DependencyProperty TBox_OriginalProperty = DependencyProperty.Register("TBox_Original", typeof(string), typeof(MPrice), new PropertyMetadata(string.Empty));

        
        //最近1小时消耗变化率
        public bool Rad_Scale
        {
            get { return (bool)GetValue(Rad_ScaleProperty); }
            set { SetValue(Rad_ScaleProperty, value); }
        }
        public static readonly DependencyProperty Rad_ScaleProperty = DependencyProperty.Register("Rad_Scale", typeof(bool), typeof(MPrice), new PropertyMetadata(false));

        /// <summary>
        /// Like the other string values, this has no validation or coercion callback, so any text
        /// is stored as is.
        /// </summary>
        public string CBox_Scale
        {
            get { return (string)GetValue(CBox_ScaleProperty); }
            set { SetValue(CBox_ScaleProperty, value); }
        }
        public static readonly DependencyProperty CBox_ScaleProperty = DependencyProperty.Register("CBox_Scale", typeof(string), typeof(MPrice), new PropertyMetadata(string.Empty));

        public string TBox_Scale
        {
            get { return (string)GetValue(TBox_ScaleProperty); }
            set { SetValue(TBox_ScaleProperty, value); }
        }
        public static readonly DependencyProperty TBox_ScaleProperty = DependencyProperty.Register("TBox_Scale", typeof(string), typeof(MPrice), new PropertyMetadata(string.Empty));

        public string TBox_ScaMoney
        {
            get { return (string)GetValue(TBox_ScaMoneyProperty); }
            set { SetValue(TBox_ScaMoneyProperty, value); }
        }
        public static readonly DependencyProperty TBox_ScaMoneyProperty = DependencyProperty.Register("TBox_ScaMoney", typeof(string), typeof(MPrice), new PropertyMetadata(string.Empty));


        //按时间段对
        public bool Rad_ModOriginal
        {
            get { return (bool)GetValue(Rad_ModOriginalProperty); }
            set { SetValue(Rad_ModOriginalProperty, value); }
        }
        /// <summary>
        /// Every flag is registered with a default of false, so a new instance starts with none of
        /// the groups selected.
        /// </summary>
        public static readonly DependencyProperty Rad_ModOriginalProperty = DependencyProperty.Register("Rad_ModOriginal", typeof(bool), typeof(MPrice), new PropertyMetadata(false));

        public string CBox_ModOriginal
        {
            get { return (string)GetValue(CBox_ModOriginalProperty); }
            set { SetValue(CBox_ModOriginalProperty, value); }
        }
        public static readonly DependencyProperty CBox_ModOriginalProperty = DependencyProperty.Register("CBox_ModOriginal", typeof(string), typeof(MPrice), new PropertyMetadata(string.Empty));

        public string TBox_ModOriginal
        {
            get { return (string)GetValue(TBox_ModOriginalProperty); }
            set { SetValue(TBox_ModOriginalProperty, value); }
        }
        public static readonly DependencyProperty TBox_ModOriginalProperty = DependencyProperty.Register("TBox_ModOriginal", typeof(string), typeof(MPrice), new PropertyMetadata(string.Empty));
        public string TBox_LessModOriginal
        {
            get { return (string)GetValue(TBox_LessModOriginalProperty); }
            set { SetValue(TBox_LessModOriginalProperty, value); }
        }
        /// <summary>
        /// Registered in the same way as TBox_ModOriginal, with its own separate default of
        /// string.Empty.
        /// </summary>
        public static readonly DependencyProperty TBox_LessModOriginalProperty = DependencyProperty.Register("TBox_LessModOriginal", typeof(string), typeof(MPrice), new PropertyMetadata(string.Empty));


        public List<MyItem> ModifyPriceSource
        {
            // The direct cast to List<MyItem> fails if a value of another type is set via
            // SetValue.
            get { return (List<MyItem>)GetValue(ModifyPriceSourceProperty); }
            set { SetValue(ModifyPriceSourceProperty, value); }
        }
        /// <summary>
        /// The default list is created once at registration and shared by every MPrice that never
        /// sets its own value, so adding items to one such instance's list shows up in all of them.
        /// </summary>
        public static readonly DependencyProperty ModifyPriceSourceProperty = DependencyProperty.Register("ModifyPriceSource", typeof(List<MyItem>), typeof(MPrice), new PropertyMetadata(new List<MyItem>()));

    }
}
