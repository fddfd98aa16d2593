/*
 * Measures the length of a bound text as a byte count in code page 936 and flags it when that
 * count falls outside a minimum–maximum range, for display next to an input. Setting Text runs
 * TextChangedCallback, which picks how to strip the text from the WildCard and BreakCard flags,
 * stores the byte length in Count, and sets IsWarning. Changing MaxNum or MinNum runs
 * ShowNumPropertyChangedCallBack, which rebuilds the ShowNum range label.
 */
using Pro.Common;
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
namespace Pro.BidQH360.Client.ExControls.Controls
{
    public class SumTextLabel : Control
    {
        /// <summary>
        /// MaxNum and MinNum share one callback, so ShowNum is rebuilt whichever bound changes, but
        /// Count and IsWarning are not recomputed until Text changes again.
        /// </summary>
        public static readonly DependencyProperty MaxNumProperty  = DependencyProperty.Register("MaxNum", typeof(Int32), typeof(SumTextLabel),new PropertyMetadata(0, ShowNumPropertyChangedCallBack));
        public static readonly DependencyProperty MinNumProperty = DependencyProperty.Register("MinNum", typeof(Int32), typeof(SumTextLabel), new PropertyMetadata(0, ShowNumPropertyChangedCallBack));
        public static readonly DependencyProperty ShowNumProperty = DependencyProperty.Register("ShowNum", typeof(String), typeof(SumTextLabel), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty IsWarningProperty = DependencyProperty.Register("IsWarning", typeof(Boolean), typeof(SumTextLabel), new PropertyMetadata(false));
        public static readonly DependencyProperty CountProperty = DependencyProperty.Register("Count", typeof(Int32), typeof(SumTextLabel), new PropertyMetadata(0));
        /// <summary>
        /// Only Text drives the count, so WildCard and BreakCard should be set before Text, or the
        /// count will use the old flags.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(String), typeof(SumTextLabel), new PropertyMetadata(string.Empty, TextChangedCallback));
        public static readonly DependencyProperty WildCardProperty = DependencyProperty.Register("WildCard", typeof(Boolean), typeof(SumTextLabel), new PropertyMetadata(false));
        public static readonly DependencyProperty BreakCardProperty = DependencyProperty.Register("BreakCard", typeof(Boolean), typeof(SumTextLabel), new PropertyMetadata(false));

        static SumTextLabel()
        {
            // Points the control at a default style keyed to SumTextLabel, which supplies its
            // visual template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SumTextLabel), new FrameworkPropertyMetadata(typeof(SumTextLabel)));
        }


        public int MaxNum
        {
            get { return (int)GetValue(MaxNumProperty); }
            set { SetValue(MaxNumProperty, value); }
        }
        public int MinNum
        {
            get { return (int)GetValue(MinNumProperty); }
            set { SetValue(MinNumProperty, value); }
        }

        public String ShowNum
        {
            get { return (string)GetValue(ShowNumProperty); }
            set { SetValue(ShowNumProperty, value); }
        }

        /// <summary>
        /// 是否警告
        /// </summary>
        public Boolean IsWarning
        {
            get { return (bool)GetValue(IsWarningProperty); }
            set { SetValue(IsWarningProperty, value); }
        }
        public int Count
        {
            get { return (int)GetValue(CountProperty); }
            set { SetValue(CountProperty, value); }
        }

        public String Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public bool WildCard
        {
            get { return (bool)GetValue( WildCardProperty); }
            set { SetValue(WildCardProperty, value); }
        }

        public bool BreakCard
        {
            get { return (bool)GetValue(BreakCardProperty); }
            set { SetValue(BreakCardProperty, value); }
        }
        /// <summary>
        /// Count is a byte count, not a character count: in code page 936, ASCII characters take
        /// one byte and Chinese characters two. For example, with both flags false, Text "ab 中"
        /// gives 1+1+1+2 = 5, so with MaxNum 4 IsWarning becomes true.
        /// </summary>
        public static void TextChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var c = d as SumTextLabel;
            if (!string.IsNullOrEmpty(c.Text))
            {
                // With both flags set, the text returned by MyTools.GetStringExcludeBrackets is
                // used, every "\r\n" pair is removed and the ends are trimmed. A lone "\n" and
                // inner spaces are still counted.
                if (c.WildCard && c.BreakCard)
                {
                    // 回车空格都不算
                    string  campletedText=MyTools.GetStringExcludeBrackets(c.Text);
                    c.Count= Encoding.GetEncoding(936).GetBytes(campletedText.Replace("\r\n", "").Trim()).Length;
                }
                else if (c.WildCard)// 排除掉[{(通配符中间的数据
                {
                    // This branch does not trim, so leading and trailing spaces add to Count.
                    string campletedText = MyTools.GetStringExcludeBrackets(c.Text);
                    c.Count =Encoding.GetEncoding(936).GetBytes(campletedText).Length; 
                }
                else if (c.BreakCard)// 回车空格不算
                {
                    c.Count = Encoding.GetEncoding(936).GetBytes(c.Text.Replace("\r\n", "").Trim()).Length;  
                }
                else
                    c.Count = Encoding.GetEncoding(936).GetBytes(c.Text.Trim()).Length;
            }
            else
            {
                c.Count = 0;
            }
            // Both bounds are inclusive. With the defaults MinNum 0 and MaxNum 0, any non-empty
            // text counts as over the limit.
            if (c.Count > c.MaxNum || c.Count < c.MinNum)
            {
                c.IsWarning = true;
            }
            else
            {
                c.IsWarning = false;
            }
        }
        public static void ShowNumPropertyChangedCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var c = d as SumTextLabel;
            // A MinNum of 0 shows just the maximum, so MinNum 0 with MaxNum 50 gives "50", while
            // MinNum 10 gives "10-50".
            if (c.MinNum == 0)
            {
                c.ShowNum = c.MaxNum.ToString();
            }
            else
            {
                c.ShowNum = c.MinNum.ToString() + "-" + c.MaxNum.ToString();
            }
        }
    }
}
