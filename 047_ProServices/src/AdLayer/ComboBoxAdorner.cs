/*
 * Overlays a grey hint text on a ComboBox while its Text is empty, as an adorner drawn above the
 * control. The constructor hooks the combo box's focus and selection events to handlers that
 * toggle the Visibility of one TextBlock. CreateTip builds that TextBlock as the adorner's only
 * visual child. VisualChildrenCount, GetVisualChild and ArrangeOverride expose and place the
 * TextBlock, and clicking the hint moves focus into the combo box.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
namespace Pro.Services.AdLayer
{
    class ComboBoxAdorner : Adorner
    {
        public ComboBoxAdorner(ComboBox adornedElement,string tip)
            : base(adornedElement)
        {
            // With a null element no handler is attached and no tip is created, so _tipBlock stays
            // null and VisualChildrenCount reports zero children.
            if (adornedElement != null)
            {
                // Assigned before CreateTip runs, because CreateTip reads the combo box's Text to
                // choose the starting visibility.
                _adornedElement = adornedElement;
                // Logical focus and keyboard focus are handled with the same rule: hide on gain,
                // and on loss show only when Text is empty.
                _adornedElement.LostFocus += new RoutedEventHandler(_adornedElement_LostFocus);
                _adornedElement.GotFocus += new RoutedEventHandler(_adornedElement_GotFocus);
                _adornedElement.LostKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(_adornedElement_LostKeyboardFocus);
                _adornedElement.GotKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(_adornedElement_GotKeyboardFocus);
                _adornedElement.SelectionChanged += new SelectionChangedEventHandler(_adornedElement_SelectionChanged);
                CreateTip(tip);
            }
           
        }
        
        /// <summary>
        /// Hides the hint on any selection change, even one that leaves Text empty; the hint can
        /// return only on the next loss of focus.
        /// </summary>
        private void _adornedElement_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _tipBlock.Visibility = Visibility.Hidden;
        }

        TextBlock _tipBlock;
        ComboBox _adornedElement;

        /// <summary>
        /// The hint covers part of the control, so a click on it hands focus to the combo box,
        /// whose GotFocus handler then hides the hint.
        /// </summary>
        private void _tipBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            _adornedElement.Focus();
        }

        void _adornedElement_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            _tipBlock.Visibility = Visibility.Hidden;
        }

        void _adornedElement_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Only null or empty Text shows the hint; whitespace-only text counts as content and
            // keeps it hidden.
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

        /// <summary>
        /// Builds the hint as a grey TextBlock of size 14 with an I-beam cursor, and registers it
        /// through AddVisualChild so it becomes part of this adorner's visual tree.
        /// </summary>
        private void CreateTip(string tip)
        {
            TextBlock tipBlock = new TextBlock();
            tipBlock.Text = tip;
            tipBlock.Foreground = new SolidColorBrush(Color.FromRgb(100, 100, 100));
            tipBlock.FontSize = 14;
            tipBlock.Cursor = Cursors.IBeam;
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
        /// Must agree with GetVisualChild: one child exactly when an element is adorned, which is
        /// also when the tip exists.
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
        /// Returns the hint for any index while an element is adorned; the index is not checked
        /// because the count never exceeds one.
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
        /// Places the hint 30 units from the left edge, with its top 10 units above the vertical
        /// middle; for a 30-unit-high control the hint's top lands at y = 5. The size comes from
        /// the block's current ActualWidth and ActualHeight.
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
