/*
 * Shows a grey hint over a PasswordBox while its Password is empty, as an adorner above the
 * control. The constructor subscribes to focus events and to PasswordChanged, and each handler
 * sets the Visibility of one TextBlock. CreateTip builds that TextBlock and adds it as the
 * adorner's single visual child, which the layout overrides expose and position. A click on the
 * hint gives focus to the password box.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
namespace Pro.Services.AdLayer
{
    class PasswordBoxAdorner : Adorner
    {
        public PasswordBoxAdorner(PasswordBox adornedElement, string tip)
            : base(adornedElement)
        {
            // A null element leaves every handler unattached and _tipBlock null, and
            // VisualChildrenCount then returns zero.
            if (adornedElement != null)
            {
                // Must be set before CreateTip, which reads Password to pick the initial
                // visibility.
                _adornedElement = adornedElement;
                _adornedElement.LostFocus += new RoutedEventHandler(_adornedElement_LostFocus);
                _adornedElement.GotFocus += new RoutedEventHandler(_adornedElement_GotFocus);
                _adornedElement.LostKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(_adornedElement_LostKeyboardFocus);
                _adornedElement.GotKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(_adornedElement_GotKeyboardFocus);
                // Besides focus changes, every edit to Password re-checks the hint, so clearing
                // the box while it keeps focus brings the hint back, and typing the first
                // character hides it.
                _adornedElement.PasswordChanged += new RoutedEventHandler(_adornedElement_PasswordChanged);
                CreateTip(tip);
            }
        }

        private void _adornedElement_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(_adornedElement.Password))
            {
                _tipBlock.Visibility = Visibility.Visible;
            }
            else
            {
                _tipBlock.Visibility = Visibility.Hidden;
            }
        }

        TextBlock _tipBlock;
        PasswordBox _adornedElement;

        /// <summary>
        /// The hint lies over the input area, so clicking it forwards focus to the password box,
        /// and the focus handlers then hide the hint.
        /// </summary>
        private void _tipBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            _adornedElement.Focus();
        }

        /// <summary>
        /// Gaining focus always hides the hint, even when Password is empty; the hint reappears
        /// once focus leaves or the password changes to empty.
        /// </summary>
        void _adornedElement_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            _tipBlock.Visibility = Visibility.Hidden;
        }

        void _adornedElement_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Only null or empty Password shows the hint; any character, a space included, hides
            // it.
            if (string.IsNullOrEmpty(_adornedElement.Password))
            {
                _tipBlock.Visibility = Visibility.Visible;
            }
            else
            {
                _tipBlock.Visibility = Visibility.Hidden;
            }
        }

        void _adornedElement_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            _tipBlock.Visibility = Visibility.Hidden;
        }

        void _adornedElement_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(_adornedElement.Password))
            {
                _tipBlock.Visibility = Visibility.Visible;
            }
            else
            {
                _tipBlock.Visibility = Visibility.Hidden;
            }
        }

        private void CreateTip(string tip)
        {
            TextBlock tipBlock = new TextBlock();
            tipBlock.Text = tip;
            tipBlock.Foreground = new SolidColorBrush(Color.FromRgb(100, 100, 100));
            // A non-null transparent background makes the whole text rectangle hit-testable, so
            // clicks between glyphs still reach the MouseDown handler.
            tipBlock.Background = System.Windows.Media.Brushes.Transparent;
            tipBlock.FontSize = 14;
            tipBlock.Cursor = Cursors.IBeam;
            // Adding the block as a visual child of the adorner is what lets it render above the
            // password box.
            AddVisualChild(tipBlock);
            _tipBlock = tipBlock;
            _tipBlock.MouseDown += new MouseButtonEventHandler(_tipBlock_MouseDown);
            if (string.IsNullOrEmpty(_adornedElement.Password))
            {
                _tipBlock.Visibility = Visibility.Visible;
            }
            else
            {
                _tipBlock.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Kept consistent with GetVisualChild: one child whenever an element is adorned.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get
            {
                if (_adornedElement == null)
                {
                    return 0;
                }
                return 1;
            }
        }

        /// <summary>
        /// The index is ignored because at most one child exists.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            if (_adornedElement != null)
            {
                return _tipBlock;
            }
            return base.GetVisualChild(index);
        }

        /// <summary>
        /// The hint starts 30 units from the left, with its top at half the height minus 10; a
        /// 40-unit-high box puts it at y = 10.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            Size returnSize = base.ArrangeOverride(finalSize);
            if (_tipBlock != null)
            {
                _tipBlock.Arrange(new Rect(30, finalSize.Height / 2 - 10, _tipBlock.ActualWidth, _tipBlock.ActualHeight));
            }
            return returnSize;
        }
    }
}
