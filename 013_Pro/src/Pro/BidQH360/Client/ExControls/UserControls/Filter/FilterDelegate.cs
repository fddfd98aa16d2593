using System.Collections.Generic;
using MelriRio.Filter;

namespace Pro.BidQH360.Client.ExControls.UserControls.Filter
{
    /// <summary>
    /// 修改过滤值的委托
    /// </summary>
    public delegate void FilterDelegate(string column, FilterSign sign, List<FilterItem> values, FilterEnum valueType,string HeaderName);
}
