/*
 * Declares the callback signatures the keyword window uses to pass seed-word arrays, search
 * completion, error message text, newly created filters with their names, filter views, and a
 * parameterless click notification.
 */
using Pro.ProKeywordSearch.Service;
using Pro.ProKeywordSearch.ViewModel;

namespace Pro.ProKeywordSearch.KRWindow
{
    /// <summary>
    /// 争取查词词源发送事件
    /// </summary>
    public delegate void OnAdd2Source(string[] words);
    public delegate void OnSearchComplete();
    public delegate void OnErrorHappendMessageTips(string message);
    public delegate void OnCreateFilter(IKRFilter filter, string filtername);
    public delegate void OnCreateFilterView(IFilterView filterview);
    public delegate void OnTBClick();
}
