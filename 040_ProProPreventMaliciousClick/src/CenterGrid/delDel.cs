using Pro.ProPreventMaliciousClick.Model;
using Pro.ProjectInterfaces;
using System;
using System.Collections.Generic;

namespace Pro.ProPreventMaliciousClick.CenterGrid
{
    /// <summary>
    /// 获取域名
    /// </summary>
    /// <param name="account">当前账户</param>
    internal delegate void DelDomain(ISettingItem account);
    /// <summary>
    /// 委托 获取数据
    /// </summary>
    /// <param name="page">传进来的页面数字</param>
    /// <param name="startDate">查询的时间点</param>
    /// <param name="pagesize">每页的数量</param>
    internal delegate List<MBlackList> DelRecordData(string accid, int page, int startDate, int pagesize);
    /// <summary>
    /// 委托 异步获取数据
    /// </summary>
    /// <param name="startDay">查询的天数</param>
    internal delegate void asyncDaysData(string accid, int startDay);
    /// <summary>
    /// 异步刷新拦截数统计
    /// </summary>
    /// <param name="accid">当前账户</param>
    /// <param name="date">查询时间</param>
    /// <returns></returns>
    internal delegate MCount asyncRefreshCount(string accid, DateTime date);
}
