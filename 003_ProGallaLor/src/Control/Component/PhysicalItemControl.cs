/*
 * A templated WPF control that shows one item with a title, text, a command link with its tip and
 * visibility, a level and a state, all as dependency properties the template can bind. Its default
 * style is looked up by its own type. When the template is applied, the control picks out its
 * named parts, and a click on the more button raises Event_OpenDetail with the control as sender.
 */
using System.Windows;
using System.Windows.Controls;
using Pro.GallaLor.MyEnum;

namespace Pro.GallaLor.Control.Component
{
    public class PhysicalItemControl : System.Windows.Controls.Control
    {
        /// <summary>
        /// Part names the template must use; OnApplyTemplate finds each part by these strings.
        /// </summary>
        const string ElementMoreButton = "PART_MORE_BUTTON";
        const string ElementDescTextBlock = "PART_DESC_TEXTBLOCK";
        const string ElementStateProgress = "PART_STATE_PROGRESS";
        const string ElementTextTextBlock = "PART_TEXT_TEXTBLOCK";


        /// <summary>
        /// 标题
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            "Title", typeof(string), typeof(PhysicalItemControl), new PropertyMetadata(string.Empty));
        /// <summary>
        /// 说明
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text", typeof(string), typeof(PhysicalItemControl), new PropertyMetadata(string.Empty));
        /// <summary>
        /// 链接文字
        /// </summary>
        public static readonly DependencyProperty CommandTextProperty = DependencyProperty.Register(
            "CommandText", typeof(string), typeof(PhysicalItemControl), new PropertyMetadata(string.Empty));
        /// <summary>
        /// 提示语句
        /// </summary>
        public static readonly DependencyProperty CommandTipProperty = DependencyProperty.Register(
            "CommandTip", typeof(string), typeof(PhysicalItemControl), new PropertyMetadata(string.Empty));

        /// <summary>
        /// 链接是否显示
        /// </summary>
        public static readonly DependencyProperty CommandVisibilityProperty = DependencyProperty.Register(
            "CommandVisibility", typeof(Visibility), typeof(PhysicalItemControl), new PropertyMetadata(Visibility.Collapsed));
        /// <summary>
        /// 等级
        /// </summary>
        public static readonly DependencyProperty LevelProperty = DependencyProperty.Register(
            "Level", typeof(PhyLevel), typeof(PhysicalItemControl), new PropertyMetadata(PhyLevel.Default));

        /// <summary>
        /// 状态
        /// </summary>
        public static readonly DependencyProperty StateProperty = DependencyProperty.Register(
            "State", typeof(PhyState), typeof(PhysicalItemControl), new PropertyMetadata(PhyState.Hide));

        private Button _btnMore;
        private TextBlock _textBlockDesc;
        private TextBlock _textBlockText;
        private ProgressBar _progressBar;

        /// <summary>
        /// A plain CLR event rather than a routed event, so it does not bubble up the element tree.
        /// </summary>
        public event RoutedEventHandler Event_OpenDetail;

        /// <summary>
        /// Overriding DefaultStyleKey makes WPF look for a theme style keyed by this type instead
        /// of using Control's.
        /// </summary>
        static PhysicalItemControl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(PhysicalItemControl), new FrameworkPropertyMetadata(typeof(PhysicalItemControl)));
        }

        /// <summary>
        /// Bindings and styles set these values through the dependency properties directly, so
        /// logic added to these wrappers would be bypassed.
        /// </summary>
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        public string CommandText
        {
            get { return (string)GetValue(CommandTextProperty); }
            set { SetValue(CommandTextProperty, value); }
        }
        public string CommandTip
        {
            get { return (string)GetValue(CommandTipProperty); }
            set { SetValue(CommandTipProperty, value); }
        }
        public Visibility CommandVisibility
        {
            get { return (Visibility)GetValue(CommandVisibilityProperty); }
            set { SetValue(CommandVisibilityProperty, value); }
        }
        public PhyLevel Level
        {
            get { return (PhyLevel)GetValue(LevelProperty); }
            set { SetValue(LevelProperty, value); }
        }
        public PhyState State
        {
            get { return (PhyState)GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }
        /// <summary>
        /// Runs whenever a template is applied. The old button's handler is removed first, so a
        /// re-templated control keeps no handler on a discarded button.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (_btnMore != null)
                _btnMore.Click -= new RoutedEventHandler(_btnMore_Click);
            _btnMore = (Button)GetTemplateChild(ElementMoreButton);
            _textBlockDesc = (TextBlock)GetTemplateChild(ElementDescTextBlock);
            _textBlockText = (TextBlock)GetTemplateChild(ElementTextTextBlock);
            _progressBar = (ProgressBar)GetTemplateChild(ElementStateProgress);
            // The template must supply a Button named PART_MORE_BUTTON: a missing part leaves
            // null, so the subscription fails, and a part of another type fails the cast.
            _btnMore.Click += _btnMore_Click;
        }

        /// <summary>
        /// Forwards the click's event args with this control as sender instead of the button;
        /// nothing happens when no handler is attached.
        /// </summary>
        private void _btnMore_Click(object sender, RoutedEventArgs e)
        {
            if (Event_OpenDetail != null)
                Event_OpenDetail(this, e);
        }
    }
}
