using System;
using System.Collections.Generic;
using System.Linq;
using Jwsem.qh360api.Common;
using Jwsem.qh360api.InMemory;
using Pro.API.QH360.Model;

namespace Pro.API.QH360.Model
{
    /// <summary>
    /// One row of the creative report: a day's figures of a keyword with its plan and group.
    /// </summary>
    public class MReportApiCreative
    {
        public DateTime date { get; set; }
        public long campaignId { get; set; }
        public string campaignName { get; set; }
        public long groupId { get; set; }
        public string groupName { get; set; }
        public long keywordId { get; set; }
        public string keyword { get; set; }
        public long views { get; set; }
        public long clicks { get; set; }
        public double totalCost { get; set; }
    }
}

namespace Pro.API.QH360
{
    /// <summary>
    /// 创意报告 (CE2, for the 360 report centre's download): the report rows per day and keyword, paged like region().
    /// </summary>
    public partial class APIReport
    {
        private List<MReportApiCreative> CreativeRows(DateTime start, DateTime end, string level, long[] idList, APIResultBase answer)
        {
            return Rows(start, end, level, idList, null, answer)
                .GroupBy(r => new { r.Date.Date, r.KeywordId })
                .Select(g =>
                {
                    PlatformKeyword keyword = QH360Platform.Keyword(g.Key.KeywordId);
                    PlatformGroup group = keyword == null ? null : QH360Platform.Group(keyword.GroupId);
                    PlatformCampaign campaign = group == null ? null : QH360Platform.Campaign(group.CampaignId);
                    return new MReportApiCreative
                    {
                        date = g.Key.Date,
                        keywordId = g.Key.KeywordId,
                        keyword = keyword == null ? string.Empty : keyword.Word,
                        groupId = group == null ? 0 : group.Id,
                        groupName = group == null ? string.Empty : group.Name,
                        campaignId = campaign == null ? 0 : campaign.Id,
                        campaignName = campaign == null ? string.Empty : campaign.Name,
                        views = g.Sum(r => r.Views),
                        clicks = g.Sum(r => r.Clicks),
                        totalCost = g.Sum(r => r.TotalCost)
                    };
                })
                .OrderBy(r => r.date).ThenBy(r => r.keywordId)
                .ToList();
        }

        public Result creativeCount(DateTime startDate, DateTime endDate, string level, long[] idList, out int totalNumber, out int totalPage)
        {
            APIResultBase answer = new APIResultBase();
            totalNumber = CreativeRows(startDate, endDate, level, idList, answer).Count;
            totalPage = (totalNumber + PageSize - 1) / PageSize;
            return ToResult(answer);
        }

        /// <summary>
        /// One page (from 1) of the creative report.
        /// </summary>
        public Result creative(DateTime startDate, DateTime endDate, string level, long[] idList, int page, out List<MReportApiCreative> rows)
        {
            APIResultBase answer = new APIResultBase();
            rows = CreativeRows(startDate, endDate, level, idList, answer).Skip(Math.Max(page - 1, 0) * PageSize).Take(PageSize).ToList();
            return ToResult(answer);
        }
    }
}
