using System;
using System.Collections.Generic;
using System.Linq;

namespace Pro.Bll.ImportExport.Shenma
{
    /// <summary>
    /// The columns of the Shenma export files, per material type. The keyword columns use the
    /// headers the import reads, so an exported file can be imported again.
    /// </summary>
    public static class ShenmaExportColumnsAdapter
    {
        private static ColumnItem C(string column, string caption)
        {
            return new ColumnItem(column.Replace(".", "_"), caption, column);
        }

        private static List<ColumnItem> Parents()
        {
            return new List<ColumnItem> { C("Plan.PlanName", "推广计划名称"), C("Group.GroupName", "推广单元名称") };
        }

        public static List<ColumnItem> ExportPlanColumns
        {
            get { return new List<ColumnItem> { C("PlanName", "推广计划名称"), C("Budget", "预算"), C("Pause", "启用/暂停"), C("Regions", "推广地域"), C("Schedule", "推广时段"), C("NegativeWords", "否定关键词"), C("ExactNegativeWords", "精确否定关键词"), C("Tag", "状态") }; }
        }

        public static List<ColumnItem> ExportGroupColumns
        {
            get { return new List<ColumnItem> { C("Plan.PlanName", "推广计划名称"), C("GroupName", "推广单元名称"), C("Price", "出价"), C("Pause", "启用/暂停"), C("NegativeWords", "否定关键词"), C("ExactNegativeWords", "精确否定关键词"), C("Tag", "状态") }; }
        }

        public static List<ColumnItem> ExportKeywordColumns
        {
            get { return Parents().Concat(new[] { C("KeyWord", "关键词"), C("Price", "出价"), C("MatchType", "匹配模式"), C("Url", "访问URL"), C("Pause", "启用/暂停"), C("Tag", "状态") }).ToList(); }
        }

        public static List<ColumnItem> ExportIdeaColumns
        {
            get { return Parents().Concat(new[] { C("Title", "创意标题"), C("Description1", "创意描述"), C("VisitUrl", "访问URL"), C("ShowUrl", "显示URL"), C("Pause", "启用/暂停"), C("Tag", "状态") }).ToList(); }
        }

        public static List<ColumnItem> ExportSublinkColumns
        {
            get
            {
                List<ColumnItem> list = Parents();
                string[] n = { "一", "二", "三", "四", "五" };
                for (int i = 1; i <= 5; i++)
                {
                    list.Add(C("Description" + i, "子链" + n[i - 1] + "名称"));
                    list.Add(C("DescriptionUrl" + i, "子链" + n[i - 1] + "URL"));
                }
                list.Add(C("Pause", "启用/暂停"));
                return list;
            }
        }

        public static List<ColumnItem> ExportPhoneColumns
        {
            get { return Parents().Concat(new[] { C("PhoneNum", "电话号码"), C("Pause", "启用/暂停"), C("Tag", "状态") }).ToList(); }
        }

        public static List<ColumnItem> ExportAppColumns
        {
            get { return Parents().Concat(new[] { C("APPName", "APP名称"), C("Pause", "启用/暂停"), C("Tag", "状态") }).ToList(); }
        }

        public static List<ColumnItem> ExportCssColumns
        {
            get { return Parents().Concat(new[] { C("Title", "标题"), C("Pause", "启用/暂停"), C("Tag", "状态") }).ToList(); }
        }

        public static List<ColumnItem> ExportAdvAppColumns
        {
            get { return Parents().Concat(new[] { C("APPName", "APP名称"), C("Pause", "启用/暂停"), C("Tag", "状态") }).ToList(); }
        }

        public static List<ColumnItem> ExportGoldenColumns
        {
            get { return Parents().Concat(new[] { C("Title", "标题"), C("Pause", "启用/暂停"), C("Tag", "状态") }).ToList(); }
        }

        public static List<ColumnItem> ExportImgLinkColumns
        {
            get { return Parents().Concat(new[] { C("Title", "标题"), C("Pause", "启用/暂停"), C("Tag", "状态") }).ToList(); }
        }

        /// <summary>Plans, groups and keywords with the columns the import reads.</summary>
        public static List<ColumnItem> ExportFrameworkColumns
        {
            get { return Parents().Concat(new[] { C("KeyWord", "关键词"), C("Price", "出价"), C("MatchType", "匹配模式"), C("Url", "访问URL") }).ToList(); }
        }

        /// <summary>The framework columns with the states of each level.</summary>
        public static List<ColumnItem> ExportAllColumns
        {
            get { return Parents().Concat(new[] { C("Plan.Budget", "计划预算"), C("Group.Price", "单元出价"), C("KeyWord", "关键词"), C("Price", "出价"), C("MatchType", "匹配模式"), C("Url", "访问URL"), C("Pause", "启用/暂停"), C("Quality", "质量度"), C("Tag", "状态") }).ToList(); }
        }

        /// <summary>Only the names: plan, group, keyword.</summary>
        public static List<ColumnItem> ExportBaseColumns
        {
            get { return Parents().Concat(new[] { C("KeyWord", "关键词") }).ToList(); }
        }
    }
}
