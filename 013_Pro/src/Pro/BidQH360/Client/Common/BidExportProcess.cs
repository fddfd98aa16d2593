using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Pro.Bidding.ImportExport;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Model.BidData;
using Pro.Common;

namespace Pro.BidQH360.Client.Common
{
    /// <summary>
    /// 导出选中关键词的出价与报表数据：逗号分隔的行，首行为列名，Unicode（UTF-16）编码，可用表格软件打开。
    /// </summary>
    public static class BidExportProcess
    {
        /// <summary>导出的列名，与每行的字段一一对应。</summary>
        public static readonly string[] Captions =
        {
            "账户", "推广计划", "推广组", "关键词", "电脑出价", "移动出价", "出价方式", "投放设备", "出价地域",
            "展现", "点击", "消费", "平均点击价格"
        };

        /// <summary>
        /// 写出 keywordidList 中关键词的行；列表为空时什么也不写、返回 true，读不出关键词时抛出 ImportException。
        /// </summary>
        public static bool Export(DBKey dbKey, List<long> keywordidList, string filename)
        {
            if (keywordidList == null || keywordidList.Count == 0) return true;
            List<MBidKeywordView> views = BBidKeyword.GetKeywordViewList(dbKey, keywordidList);
            if (views == null || views.Count == 0) throw new ImportException("没有可导出的关键词");
            using (StreamWriter writer = new StreamWriter(filename, false, Encoding.Unicode))
            {
                writer.WriteLine(string.Join(", ", Captions));
                foreach (MBidKeywordView view in views)
                    writer.WriteLine(string.Join(", ", Row(view)));
            }
            return true;
        }

        /// <summary>一行的字段；金额用“.”作小数点，字段中的逗号换成空格（不打乱列）。</summary>
        private static IEnumerable<string> Row(MBidKeywordView view)
        {
            string region = view.Region == 0 ? "全部地区" : view.Region.ToString();
            object[] fields =
            {
                view.AccountName, view.PlanName, view.GroupName, view.Keyword,
                view.PCPrice.ToString(CultureInfo.InvariantCulture), view.MBPrice.ToString(CultureInfo.InvariantCulture),
                view.Ways.GetAttachBinderData() ?? view.Ways.ToString(), view.Device.GetAttachBinderData() ?? view.Device.ToString(), region,
                view.RImpression, view.RClick, view.RCost.ToString(CultureInfo.InvariantCulture), view.RCpc.ToString(CultureInfo.InvariantCulture)
            };
            return fields.Select(f => (f == null ? string.Empty : f.ToString()).Replace(",", " "));
        }
    }

    /// <summary>启动时状态栏进度的步骤。</summary>
    public enum BidProgressTask
    {
        获取账户信息
    }
}
