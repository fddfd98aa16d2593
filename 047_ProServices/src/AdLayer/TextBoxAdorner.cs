/*
 * Displays a grey hint over a TextBox while its Text is empty, drawn by an adorner layered above
 * the control. The constructor attaches logical and keyboard focus handlers, and CreateTip creates
 * the hint TextBlock as the adorner's single visual child. Visibility is decided when the hint is
 * created and again on each focus change, since no text-change event is handled. The layout
 * overrides place the hint near the left edge, and a click on it focuses the text box.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
namespace Pro.Services.AdLayer
{
    class TextBoxAdorner : Adorner
    {
        public TextBoxAdorner(TextBox adornedElement, string tip)
            : base(adornedElement)
        {
            // With a null element nothing is subscribed and no tip exists, so the adorner reports
            // no visual children.
            if (adornedElement != null)
            {
                // Needed before CreateTip, which reads Text for the initial visibility.
                _adornedElement = adornedElement;
                _adornedElement.LostFocus += new RoutedEventHandler(_adornedElement_LostFocus);
                _adornedElement.GotFocus += new RoutedEventHandler(_adornedElement_GotFocus);
                _adornedElement.LostKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(_adornedElement_LostKeyboardFocus);
                _adornedElement.GotKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(_adornedElement_GotKeyboardFocus);
                CreateTip(tip);
            }
        }

        TextBlock _tipBlock;
        TextBox _adornedElement;

        /// <summary>
        /// The hint sits over the text area; clicking it moves focus to the text box, and the
        /// GotFocus handler then hides the hint.
        /// </summary>
        private void _tipBlock_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            _adornedElement.Focus();
        }

        /// <summary>
        /// Hides the hint on keyboard focus regardless of Text; the two focus event pairs apply the
        /// same rule.
        /// </summary>
        void _adornedElement_GotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            _tipBlock.Visibility = Visibility.Hidden;
        }

        void _adornedElement_LostKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            // Shows the hint only for null or empty Text; whitespace counts as content.
            if (string.IsNullOrEmpty(_adornedElement.Text))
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
            if (string.IsNullOrEmpty(_adornedElement.Text))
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
            // The transparent background keeps the whole block hit-testable, so a click anywhere
            // on the hint reaches the MouseDown handler.
            tipBlock.Background = System.Windows.Media.Brushes.Transparent;
            tipBlock.FontSize = 14;
            tipBlock.Cursor = Cursors.IBeam;
            // Registers the block as this adorner's visual child so it renders above the text box.
            AddVisualChild(tipBlock);
            _tipBlock = tipBlock;
            _tipBlock.MouseDown += new System.Windows.Input.MouseButtonEventHandler(_tipBlock_MouseDown);
            if (string.IsNullOrEmpty(_adornedElement.Text))
            {
                _tipBlock.Visibility = Visibility.Visible;
            }
            else
            {
                _tipBlock.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Pairs with GetVisualChild: one child, the hint, while an element is adorned.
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
        /// Returns the hint for any index, since the count never exceeds one.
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
        /// Places the hint 5 units from the left with its top at half the height minus 10; a
        /// 24-unit-high box gives y = 2. The size comes from the block's current ActualWidth and
        /// ActualHeight.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            Size returnSize = base.ArrangeOverride(finalSize);
            if (_tipBlock != null)
            {
                _tipBlock.Arrange(new Rect(5, finalSize.Height / 2 - 10, _tipBlock.ActualWidth, _tipBlock.ActualHeight));
            }
            return returnSize;
        }
    }
}
