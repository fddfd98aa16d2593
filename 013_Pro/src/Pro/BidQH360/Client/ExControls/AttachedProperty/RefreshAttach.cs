/*
 * Defines four WPF attached properties that any element can carry: a Visibility defaulting to
 * Collapsed, two booleans defaulting to false, and a device type defaulting to All. Each static
 * Get/Set pair reads or writes the value on the given DependencyObject, which lets XAML set them
 * as RefreshAttach.Name. No change callbacks are registered, so setting a value only stores it,
 * and anything that reacts must bind to it or read it.
 */
using Pro.Bidding.Enum;
using System;
using System.Windows;

namespace Pro.BidQH360.Client.ExControls.AttachedProperty
{
    public class RefreshAttach
    {
        /// <summary>
        /// 刷新按钮可见
        /// </summary>
        public static readonly DependencyProperty RefreshVisibleProperty = DependencyProperty.RegisterAttached("RefreshVisible", typeof(Visibility), typeof(RefreshAttach), new UIPropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// 刷新
        /// </summary>
        public static readonly DependencyProperty IsRefreshProperty = DependencyProperty.RegisterAttached("IsRefresh", typeof(Boolean), typeof(RefreshAttach), new UIPropertyMetadata(false));

        /// <summary>
        /// 是否可操作
        /// </summary>
        public static readonly DependencyProperty IsEnableProperty = DependencyProperty.RegisterAttached("IsEnable", typeof(Boolean), typeof(RefreshAttach), new UIPropertyMetadata(false));

        /// <summary>
        /// 当前设备
        /// </summary>
        public static readonly DependencyProperty RefreshDeviceProperty = DependencyProperty.RegisterAttached("RefreshDevice", typeof(BidEnum.EDeviceType), typeof(RefreshAttach), new UIPropertyMetadata(BidEnum.EDeviceType.All));

        
        /// <summary>
        /// The unboxing cast holds because WPF only stores values of the registered Visibility
        /// type.
        /// </summary>
        public static Visibility GetRefreshVisible(DependencyObject obj) { return (Visibility)obj.GetValue(RefreshVisibleProperty); }
        public static void SetRefreshVisible(DependencyObject obj, Visibility value) { obj.SetValue(RefreshVisibleProperty, value); }

        /// <summary>
        /// Returns false for any object on which IsRefresh was never set.
        /// </summary>
        public static bool GetIsRefresh(DependencyObject obj) { return (Boolean)obj.GetValue(IsRefreshProperty); }
        public static void SetIsRefresh(DependencyObject obj, Boolean value) { obj.SetValue(IsRefreshProperty, value); }


        public static bool GetIsEnable(DependencyObject obj) { return (Boolean)obj.GetValue(IsEnableProperty); }
        public static void SetIsEnable(DependencyObject obj, Boolean value) { obj.SetValue(IsEnableProperty, value); }

        /// <summary>
        /// Returns EDeviceType.All when no value has been set on obj.
        /// </summary>
        public static BidEnum.EDeviceType GetRefreshDevice(DependencyObject obj) { return (BidEnum.EDeviceType)obj.GetValue(RefreshDeviceProperty); }
        public static void SetRefreshDevice(DependencyObject obj, BidEnum.EDeviceType value) { obj.SetValue(RefreshDeviceProperty, value); }

    }
}
