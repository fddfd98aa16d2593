/*
 * Star-rating user control exposing a long Quality dependency property that defaults to 0 and has
 * an empty change callback.
 */
using System.Windows;
using System.Windows.Controls;
using Pro.Log;

namespace Pro.ProBiddingAd.Sogou.Control
{
    /// <summary>
    /// 星级显示控件
    /// </summary>
    public class MyStartShow : UserControl
    {
        /// <summary>
        /// 星星评分
        /// </summary>
        public long Quality
        {
            get { return (long)GetValue(QualityProperty); }
            set
            {
                // Negative values are stored as 0. The clamp only applies when the CLR setter is
                // used; bindings and direct SetValue calls skip it.
                if (value < 0)
                {
                    SetValue(QualityProperty, 0L);
                    return;
                }
                SetValue(QualityProperty, value);
            }
        }

        /// <summary>
        /// 星星评分
        /// </summary>
        public static readonly DependencyProperty QualityProperty =
          DependencyProperty.Register("Quality", typeof(long), typeof(MyStartShow),
          new PropertyMetadata((long)0, new PropertyChangedCallback(OnPropertyChangedCallback)));

        /// <summary>
        /// 属性改变
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        public static void OnPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }
    }
}
