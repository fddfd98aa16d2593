/*
 * A combo box whose price input box, price display and bid-type label live in a separate toggle
 * button's template. The owner passes those three elements in through
 * ToggleButton_OnApplyTemplated once that template is applied. Until then, the Set helpers do
 * nothing and GetPriceText returns an empty string. IsFocus follows editing of the price box: a
 * left mouse press sets it and losing focus clears it. The Old* members hold earlier values, and
 * ResetRecord clears them.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Pro.Bidding.Enum;

namespace Pro.BidQH360.Client.Controls.FixedPriceComboBox
{
    /// <summary>
    ///     出价固定出价控件(非TA维度) -> 内置于FixedPriceToggleButton箭头空隙 [出价phase3新增内容]
    /// </summary>
    public class FixedPriceComboBox : ComboBox
    {
        public bool IsFocus { get; set; }
        public string OldBidSpecific { get; set; }
        public string OldBidScale { get; set; }
        public string OldTextBlockText { get; set; }
        public BidEnum.EFixedBidType OldBidType;
        /// <summary>
        ///     输入框
        /// </summary>
        public TextBox TextBoxPrice { get; set; }
        /// <summary>
        ///     价格显示框
        /// </summary>
        public TextBlock TextBlockPrice { get; set; }
        /// <summary>
        ///     出价方式
        /// </summary>
        public TextBlock TextBlockPer { get; set; }
        /// <summary>
        ///     弹出面板
        /// </summary>
        public Popup PopupPrice { get; set; }
        /// <summary>
        ///     ToggleButton
        /// </summary>
        public ToggleButton ToggleButtonPrice { get; set; }
        /// <summary>
        /// The Old* text values start empty and the bid type starts at FixPriceAllMatch. This is
        /// the same state ResetRecord(FixPriceAllMatch) produces.
        /// </summary>
        public FixedPriceComboBox()
        {
            OldBidSpecific = string.Empty;
            OldBidScale = string.Empty;
            OldTextBlockText = string.Empty;
            OldBidType = BidEnum.EFixedBidType.FixPriceAllMatch;
            Loaded += FixedPriceComboBox_Loaded;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The part names come from the resource string table. The `as` casts leave a property
            // null if that part is missing or is of another type.
            ToggleButtonPrice = Template.FindName(ResourceStrings.StringTable.cGtGgej2Uo(19270), this) as ToggleButton;
            PopupPrice = Template.FindName(ResourceStrings.StringTable.cGtGgej2Uo(8962), this) as Popup;
        }

        private void FixedPriceComboBox_Loaded(object sender, RoutedEventArgs e)
        {
        }
        private void tb_input_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            IsFocus = true;
        }
        private void TextBoxPrice_LostFocus(object sender, RoutedEventArgs e)
        {
            IsFocus = false;
        }
        /// <summary>
        ///     资源加载完成
        /// </summary>
        /// <param name="arg1"></param>
        /// <param name="arg2"></param>
        /// <param name="arg3"></param>
        public void ToggleButton_OnApplyTemplated(TextBox arg1, TextBlock arg2, TextBlock arg3)
        {
            // The elements are stored even when some are null, so the Set/Get helpers can still
            // use whichever ones exist.
            TextBoxPrice = arg1;
            TextBlockPrice = arg2;
            TextBlockPer = arg3;
            // The focus handlers are attached only when all three elements are present. If any is
            // null, IsFocus is never updated.
            if (TextBoxPrice != null && TextBlockPrice != null && TextBlockPer != null)
            {
                TextBoxPrice.LostFocus += TextBoxPrice_LostFocus;
                TextBoxPrice.PreviewMouseLeftButtonDown += tb_input_PreviewMouseDown;
            }
        }

        /// <summary>
        ///     设置默认 文本块(价格显示位置)
        /// </summary>
        /// <param name="txt"></param>
        public void SetDefaultTextBlock(string txt)
        {
            if (TextBlockPrice != null)
            {
                // Writes the text to the display and also stores it in OldTextBlockText. Nothing
                // changes when the display block is missing.
                OldTextBlockText = TextBlockPrice.Text = txt;
            }
        }

        /// <summary>
        ///     更新下拉框文字
        /// </summary>
        /// <param name="txt"></param>
        public void SetPriceText(string txt)
        {
            // Only the input box changes here. The display block and OldTextBlockText keep their
            // values.
            if (TextBoxPrice != null) TextBoxPrice.Text = txt;
        }
        /// <summary>
        ///     设置投放方式
        /// </summary>
        /// <param name="text"></param>
        public void SetBidTypeText(string text)
        {
            if (TextBlockPer != null) TextBlockPer.Text = text;
        }

        /// <summary>
        ///     获取价格输入框文案
        /// </summary>
        /// <returns></returns>
        public string GetPriceText()
        {
            // Returns the text trimmed, so " 1.5 " becomes "1.5".
            if (TextBoxPrice != null) return TextBoxPrice.Text.Trim();
            return string.Empty;
        }

        /// <summary>
        ///     重置历史状态
        /// </summary>
        public void ResetRecord(BidEnum.EFixedBidType eBidType)
        {
            // Clears both remembered price values and stores the given bid type. OldTextBlockText
            // is left untouched.
            OldBidScale = string.Empty;
            OldBidSpecific = string.Empty;
            OldBidType = eBidType;
        }

    }
}
