using System.Collections.Generic;
using FilterItem = MelriRio.Filter.FilterItem;
using FilterSign = MelriRio.Filter.FilterSign;

namespace Pro.BidShenma.Client.ExControls.UserControls.Filter
{
    /// <summary>
    /// 筛选应用委托
    /// </summary>
    /// <param name="column"></param>
    /// <param name="sign"></param>
    /// <param name="values"></param>
    public delegate void FilterDelegate(
        string column,
        FilterSign sign,
        List<FilterItem> values,
        FilterEnum valueType,
        string HeaderName
    );
}
