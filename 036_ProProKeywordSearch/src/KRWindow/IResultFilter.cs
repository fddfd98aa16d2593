/*
 * Describes a filter that turns its Reasons, keyword-count and PV-count settings into one
 * predicate that is tested against each ResultView.
 */
using System;

namespace Pro.ProKeywordSearch.KRWindow
{
    public interface IResultFilter
    {/// <summary>
     /// 依次检测筛选器所需的条件
     /// </summary>
        Func<Service.ResultView,bool> GenResultFilter();
        ViewModel.Reasons Reasons{set;get;}
        ViewModel.KeyWordsCount KeyWordsCount { get; set; }
        ViewModel.PVsCount PVsCount { get; set; }
    }
}
