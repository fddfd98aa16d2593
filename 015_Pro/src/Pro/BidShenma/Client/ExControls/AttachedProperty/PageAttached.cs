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

        /// <summary>排名刷新图标所属的设备（电脑或移动）；没有设置时为 -1。</summary>
        public static readonly DependencyProperty RefreshDeviceProperty = DependencyProperty.RegisterAttached("RefreshDevice", typeof(Pro.Bidding.Enum.BidEnum.EDeviceType), typeof(RefreshAttach), new PropertyMetadata((Pro.Bidding.Enum.BidEnum.EDeviceType)(-1)));

        public static Pro.Bidding.Enum.BidEnum.EDeviceType GetRefreshDevice(DependencyObject target) => (Pro.Bidding.Enum.BidEnum.EDeviceType)target.GetValue(RefreshDeviceProperty);

        public static void SetRefreshDevice(DependencyObject target, Pro.Bidding.Enum.BidEnum.EDeviceType value) => target.SetValue(RefreshDeviceProperty, value);
    }
}
