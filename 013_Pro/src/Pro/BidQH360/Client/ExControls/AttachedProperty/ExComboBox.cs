using System.Windows;

namespace Pro.BidQH360.Client.ExControls.AttachedProperty
{
    /// <summary>
    /// 下拉框上显示的文字（与选中项不同时，如所选地域的名称），及未选时的提示文字。
    /// </summary>
    public static class ExComboBox
    {
        public static readonly DependencyProperty LabelTextProperty = DependencyProperty.RegisterAttached("LabelText", typeof(string), typeof(ExComboBox));

        public static string GetLabelText(DependencyObject target) => (string)target.GetValue(LabelTextProperty);

        public static void SetLabelText(DependencyObject target, string value) => target.SetValue(LabelTextProperty, value);

        public static readonly DependencyProperty DefaultTextProperty = DependencyProperty.RegisterAttached("DefaultText", typeof(string), typeof(ExComboBox));

        public static string GetDefaultText(DependencyObject target) => (string)target.GetValue(DefaultTextProperty);

        public static void SetDefaultText(DependencyObject target, string value) => target.SetValue(DefaultTextProperty, value);

        /// <summary>下拉框所属功能的新功能提示（红点）类型；没有时为 None。</summary>
        public static readonly DependencyProperty NewPointTypeProperty = DependencyProperty.RegisterAttached("NewPointType", typeof(Pro.BidQH360.Common.FuncType), typeof(ExComboBox), new PropertyMetadata(Pro.BidQH360.Common.FuncType.None));

        public static Pro.BidQH360.Common.FuncType GetNewPointType(DependencyObject target) => (Pro.BidQH360.Common.FuncType)target.GetValue(NewPointTypeProperty);

        public static void SetNewPointType(DependencyObject target, Pro.BidQH360.Common.FuncType value) => target.SetValue(NewPointTypeProperty, value);
    }

    /// <summary>
    /// 规则编辑中弹出选择窗的下拉框：显示的文字、未选时的提示文字、是否标为出错。
    /// </summary>
    public static class ExLabelboBox
    {
        public static readonly DependencyProperty LabelTextProperty = DependencyProperty.RegisterAttached("LabelText", typeof(string), typeof(ExLabelboBox));

        public static string GetLabelText(DependencyObject target) => (string)target.GetValue(LabelTextProperty);

        public static void SetLabelText(DependencyObject target, string value) => target.SetValue(LabelTextProperty, value);

        public static readonly DependencyProperty DefaultTextProperty = DependencyProperty.RegisterAttached("DefaultText", typeof(string), typeof(ExLabelboBox));

        public static string GetDefaultText(DependencyObject target) => (string)target.GetValue(DefaultTextProperty);

        public static void SetDefaultText(DependencyObject target, string value) => target.SetValue(DefaultTextProperty, value);

        public static readonly DependencyProperty IsErrorProperty = DependencyProperty.RegisterAttached("IsError", typeof(bool), typeof(ExLabelboBox));

        public static bool GetIsError(DependencyObject target) => (bool)target.GetValue(IsErrorProperty);

        public static void SetIsError(DependencyObject target, bool value) => target.SetValue(IsErrorProperty, value);
    }
}
