namespace Pro.ProKeywordSearch.Service
{
    /// <summary>
    /// 关键词推荐的筛选条件（IKRService / IFileKRService 查询时传入）
    /// </summary>
    public interface IKRFilter
    {
    }

    /// <summary>
    /// 一次关键词推荐查询的结果
    /// </summary>
    public class KRResultBase
    {
    }

    /// <summary>
    /// 结果列表中的一行
    /// </summary>
    public class ResultView
    {
    }

    /// <summary>
    /// 调用推荐服务的用户凭据
    /// </summary>
    public class UserAccessPackage
    {
    }
}

namespace Pro.ProKeywordSearch.ViewModel
{
    /// <summary>
    /// 按推荐理由筛选的设置
    /// </summary>
    public class Reasons
    {
    }

    /// <summary>
    /// 按关键词数筛选的设置
    /// </summary>
    public class KeyWordsCount
    {
    }

    /// <summary>
    /// 按搜索量（PV）筛选的设置
    /// </summary>
    public class PVsCount
    {
    }
}
