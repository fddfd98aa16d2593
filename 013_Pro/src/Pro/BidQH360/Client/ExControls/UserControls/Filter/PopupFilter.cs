using System.Collections.Generic;
using System.Linq;
using System.Windows;
using FilterItem = MelriRio.Filter.FilterItem;

namespace Pro.BidQH360.Client.ExControls.UserControls.Filter
{
    /// <summary>
    /// 列头下的筛选框：用程序的筛选框（MelriRio.Filter.PopupFilter）让用户设一个筛选，确定后以客户端的筛选符号与种类交给 Sure_Delegate。
    /// </summary>
    public class PopupFilter
    {
        private readonly MelriRio.Filter.PopupFilter popup = new MelriRio.Filter.PopupFilter();

        public IEnumerable<FilterItem> FilterItemSource { get; set; }

        public IEnumerable<FilterSign> FilterSignSource { get; set; }

        public FilterDelegate Sure_Delegate { get; set; }

        /// <summary>在 target 下打开 column 列（标题 header）的筛选框。</summary>
        public void Popup(string column, string header, UIElement target, FilterEnum type, int decimals = 2)
        {
            popup.FilterItemSource = FilterItemSource == null ? null : FilterItemSource.ToList();
            popup.FilterSignSource = FilterSignSource == null ? null : FilterSignSource.Select(s => (MelriRio.Filter.FilterSign)(int)s).ToList();
            popup.Sure_Delegate = (c, sign, values, t, h) => Sure_Delegate?.Invoke(c, (FilterSign)(int)sign, values, type, string.IsNullOrEmpty(header) ? h : header);
            popup.Popup(column, target, ToMelriRio(type), decimals);
        }

        /// <summary>数字筛选为范围，日期筛选为日期，文本筛选为文本，其余（枚举、是否、等级）为选项。</summary>
        private static MelriRio.Filter.FilterEnum ToMelriRio(FilterEnum type)
        {
            switch (type)
            {
                case FilterEnum.DigitFilter:
                    return MelriRio.Filter.FilterEnum.Range;
                case FilterEnum.DateFilter:
                    return MelriRio.Filter.FilterEnum.FilterDatePicker;
                case FilterEnum.TextFilter:
                    return MelriRio.Filter.FilterEnum.Text;
                default:
                    return MelriRio.Filter.FilterEnum.FilterItem;
            }
        }
    }
}
