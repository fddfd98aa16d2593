using System.Windows;

namespace Pro.BidShenma.Client.ExControls.AttachedProperty
{
    /// <summary>
    /// 下拉框上显示的文字（与选中项不同时，如“查看排名：PC”）。
    /// </summary>
    public static class ExComboBox
    {
        public static readonly DependencyProperty LabelTextProperty = DependencyProperty.RegisterAttached("LabelText", typeof(string), typeof(ExComboBox));

        public static string GetLabelText(DependencyObject target) => (string)target.GetValue(LabelTextProperty);

        public static void SetLabelText(DependencyObject target, string value) => target.SetValue(LabelTextProperty, value);
    }

    /// <summary>
    /// 列头是否在刷新（查排名时列头显示刷新中）。
    /// </summary>
    public static class RefreshAttach
    {
        public static readonly DependencyProperty IsRefreshProperty = DependencyProperty.RegisterAttached("IsRefresh", typeof(bool), typeof(RefreshAttach));

        public static bool GetIsRefresh(DependencyObject target) => (bool)target.GetValue(IsRefreshProperty);

        public static void SetIsRefresh(DependencyObject target, bool value) => target.SetValue(IsRefreshProperty, value);
    }
}
