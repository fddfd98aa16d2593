/*
 * Writes a report for a date range and a selection of items to a StreamWriter. The DataType
 * decides which view models are loaded, which SQL columns and filter are built, and which writer
 * method gets the rows. All branches share one SQL template with two placeholders. {0} takes extra
 * selected columns, and {1} takes an outer filter built from the RealCost values of the loaded
 * view models. Plan and Group load all selected uuids at once and write once. The other types run
 * in passes sized 1000, and each pass goes to a writer method with a flag that is true only on the
 * first pass.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Pro.Common;
using Pro.Exceptions;
using Pro.Model;
using Pro.Model.Enum;
using Pro.Model.Shenma;

namespace Pro.Bll.Shenma
{
    public partial class BReportDay
    {
        #region 生成一条的报表
        /// <summary>
        /// 生成一条的报表
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void WriteReportByDay(DBKey key, StreamWriter writer, DateTime beginDate, DateTime endDate, DataType type, SelectedData data)
        {
            // When the selection has no uuid list, the method returns without writing anything,
            // and the writer is left untouched.
            if (data.Uuids != null)
            {
                // Label passed to every writer call: both bounds in yyyy-MM-dd form, joined by the
                // " 到 " separator.
                string dateRange = beginDate.ToString("yyyy-MM-dd") + " 到 " + endDate.ToString("yyyy-MM-dd");
                // Template for all branches. The inner select reads name and uuid from plan rows
                // whose date lies between the two bounds, inclusive as SQL between is. {0} appends
                // branch-specific columns after uuid, so every fragment passed for it starts with
                // a comma. {1} becomes the outer where clause.
                string sql = @"select * from (
Select
u3.plan `name`,
u3.uuid
{0}
 From plan u3 where u3.date between " + MyTools.SqlStringGetValue(beginDate.ToString("yyyy-MM-dd")) + " and " + MyTools.SqlStringGetValue(endDate.ToString("yyyy-MM-dd")) + @"
) where {1}";
                // The cases differ only in the view-model loader, the extra columns, the type code
                // in the filter and the writer method.
                switch (type)
                {
                    case DataType.Plan:
                        {
                            // This empty list is replaced at once by the RealCost values of the
                            // loaded view models, which feed the cost in (...) filter.
                            List<long> seriesDataIndex = new List<long>();
                            List<VPlan> result = BPlan.GetViewModel(key, data.Uuids);
                            seriesDataIndex = result.Select(r => r.RealCost).ToList();
                            // The column text is a comma, then MyTools.CtrMultiples, then the sum
                            // of report_cost_day.cost over rows whose plan_id equals the plan
                            // uuid. The filter becomes type = 12 and cost in (...); for example,
                            // RealCost values 5 and 7 give " type = 12 and cost in (5 , 7)".
                            sql = string.Format(sql,
                                ',' + MyTools.CtrMultiples + @"
                                (select SUM(r.cost) from report_cost_day r where r.plan_id = u3.uuid) cost",
                                string.Concat(" type = ", 12, " and cost in (", MyTools.StringJoin(" , ", seriesDataIndex), ")"));
                            // Plan and Group use the six-argument WriteOut overload, called once
                            // with false, because all uuids are loaded in a single call.
                            WriteOut(key, result, sql, writer, false, dateRange);
                        }
                        break;
                    // Same as Plan, except the loader is BGroup and the cost subquery matches
                    // report_cost_day.group_id instead of plan_id.
                    case DataType.Group:
                        {
                            List<long> seriesDataIndex = new List<long>();
                            List<VGroup> result = BGroup.GetViewModel(key, data.Uuids);
                            seriesDataIndex = result.Select(r => r.RealCost).ToList();
                            sql = string.Format(sql,
                                ',' + MyTools.CtrMultiples + @"
                                (select SUM(r.cost) from report_cost_day r where r.group_id = u3.uuid) cost",
                                string.Concat(" type = ", 12, " and cost in (", MyTools.StringJoin(" , ", seriesDataIndex), ")"));
                            WriteOut(key, result, sql, writer, false, dateRange);
                        }
                        break;
                    // Keyword, Idea, Sublink, Phone, APP, AdvancedApp and AdvancedCss run in
                    // passes. The pass count comes from MyTools.GetForTimes with size 1000, and
                    // each pass uses the uuids that MyTools.GetPerRangeItem returns for index i
                    // and size 1000.
                    case DataType.KeyWord:
                        {
                            // Both item and i are declared in the for initializer, so GetForTimes
                            // is evaluated once, before the first pass.
                            for (int item = MyTools.GetForTimes(data.Uuids, 1000), i = 0; i < item; i++)
                            {
                                List<string> per = MyTools.GetPerRangeItem(data.Uuids, i, 1000);
                                List<long> seriesDataIndex = new List<long>();
                                // Only this pass's uuids are loaded, so the cost in (...) filter
                                // for the pass lists only their RealCost values.
                                List<VKeyWord> result = BKeyWord.GetViewModel(key, per);
                                seriesDataIndex = result.Select(r => r.RealCost).ToList();
                                // The formatted text goes into a new variable instead of back into
                                // sql. string.Format would consume the {0} and {1} placeholders,
                                // and later passes would then have nothing left to fill.
                                string queryText = string.Empty;
                                // Keyword columns are the cost summed by group_id, the lowest
                                // recruit value with target_type 4 for the group, and the url of
                                // the type 4 sublink that sorts first by index. The filter uses
                                // type code 14.
                                queryText = string.Format(sql,
                                    @" , 
                                    (select SUM(r.cost) from report_cost_day r where r.group_id = u3.group_id) cost
                                    ,(
select `value`
from recruit r
where r.type_id = u3.group_id and r.target_type = 4
order by r.value
limit 1) recruit
,(
select `url`
from sublink r
where r.type_id = u3.group_id and r.type = 4
order by r.index
limit 1) url",
                                    string.Concat(" type = ", 14, " and cost in (", MyTools.StringJoin(" , ", seriesDataIndex), ")"));
                                // The first flag is true only for pass 0 and false for every later
                                // pass. The second flag is false in every pass of this method.
                                if (i == 0)
                                {
                                    WriteOut(key, result, queryText, writer, true, false, dateRange);
                                }
                                else
                                {
                                    WriteOut(key, result, queryText, writer, false, false, dateRange);
                                }
                            }
                            break;
                        }
                    // Idea adds the city name and id from the first dict_city row whose code
                    // matches the row's city_code through like. It also adds firstuser: the
                    // system_depart login_name for the org whose id equals the refid of the plan
                    // row named by u3.plan.
                    case DataType.Idea:
                        {
                            for (int item = MyTools.GetForTimes(data.Uuids, 1000), i = 0; i < item; i++)
                            {
                                List<string> per = MyTools.GetPerRangeItem(data.Uuids, i, 1000);
                                List<long> seriesDataIndex = new List<long>();
                                List<VIdea> result = BIdea.GetViewModel(key, per);
                                seriesDataIndex = result.Select(r => r.RealCost).ToList();
                                string queryText = string.Empty;
                                // Uses the same recruit and url subqueries as Keyword, but the
                                // filter uses type code 12.
                                queryText = string.Format(sql,
                                    @" , 
                                    (select SUM(r.cost) from report_cost_day r where r.group_id = u3.group_id) cost,
(select `name` from `dict_city` where u3.city_code like code limit 1) city,
(select `id` from `dict_city` where u3.city_code like code limit 1) city_code,
(select login_name from system_depart where org_id = (select refid from plan where uuid = u3.plan)) firstuser
,(
select `value`
from recruit r
where r.type_id = u3.group_id and r.target_type = 4
order by r.value
limit 1) recruit
,(
select `url`
from sublink r
where r.type_id = u3.group_id and r.type = 4
order by r.index
limit 1) url",
                                    string.Concat(" type = ", 12, " and cost in (", MyTools.StringJoin(" , ", seriesDataIndex), ")"));
                                // Same first-pass flag pattern as Keyword, with WriteIdeaReport as
                                // the writer.
                                if (i == 0)
                                {
                                    WriteIdeaReport(key, result, queryText, writer, true, false, dateRange);
                                }
                                else
                                {
                                    WriteIdeaReport(key, result, queryText, writer, false, false, dateRange);
                                }
                            }
                            break;
                        }
                    // Sublink sums cost by u3.pid instead of group_id. It selects recruit and url
                    // as plain columns of the inner row rather than through subqueries, and its
                    // filter uses type code 21.
                    case DataType.Sublink:
                        {
                            for (int item = MyTools.GetForTimes(data.Uuids, 1000), i = 0; i < item; i++)
                            {
                                List<string> per = MyTools.GetPerRangeItem(data.Uuids, i, 1000);
                                List<long> seriesDataIndex = new List<long>();
                                List<VSublink> result = BSublink.GetViewModel(key, per);
                                seriesDataIndex = result.Select(r => r.RealCost).ToList();
                                string queryText = string.Empty;
                                queryText = string.Format(sql,
                                    @" , 
                                    (select SUM(r.cost) from report_cost_day r where r.group_id = u3.pid) cost,
(select `name` from `dict_city` where u3.city_code like code limit 1) city,
(select `id` from `dict_city` where u3.city_code like code limit 1) city_code,
(select login_name from system_depart where org_id = (select refid from plan where uuid = u3.plan)) firstuser
,recruit
,url",
                                    string.Concat(" type = ", 21, " and cost in (", MyTools.StringJoin(" , ", seriesDataIndex), ")"));
                                // Rows go to WriteSublinkReport, with true as the first flag only
                                // on pass 0.
                                if (i == 0)
                                {
                                    WriteSublinkReport(key, result, queryText, writer, true, false, dateRange);
                                }
                                else
                                {
                                    WriteSublinkReport(key, result, queryText, writer, false, false, dateRange);
                                }
                            }
                            break;
                        }
                    // Phone keeps the Idea column names but fills city, city_code and firstuser
                    // with the constant -1 instead of lookups. Its filter uses type code 22, and
                    // it reuses the seven-argument WriteOut.
                    case DataType.Phone:
                        {
                            for (int item = MyTools.GetForTimes(data.Uuids, 1000), i = 0; i < item; i++)
                            {
                                List<string> per = MyTools.GetPerRangeItem(data.Uuids, i, 1000);
                                List<long> seriesDataIndex = new List<long>();
                                List<VPhone> result = BPhone.GetViewModel(key, per);
                                seriesDataIndex = result.Select(r => r.RealCost).ToList();
                                string queryText = string.Empty;
                                queryText = string.Format(sql,
                                    @" , 
                                    (select SUM(r.cost) from report_cost_day r where r.group_id = u3.group_id) cost,
-1 city,
-1 city_code,
-1 firstuser
,recruit
,url",
                                    string.Concat(" type = ", 22, " and cost in (", MyTools.StringJoin(" , ", seriesDataIndex), ")"));
                                if (i == 0)
                                {
                                    WriteOut(key, result, queryText, writer, true, false, dateRange);
                                }
                                else
                                {
                                    WriteOut(key, result, queryText, writer, false, false, dateRange);
                                }
                            }
                            break;
                        }
                    // APP adds websource, pagecode and typecode columns to the Phone layout. Its
                    // filter uses type code 23, and rows go to WriteAppReport.
                    case DataType.APP:
                        {
                            for (int item = MyTools.GetForTimes(data.Uuids, 1000), i = 0; i < item; i++)
                            {
                                List<string> per = MyTools.GetPerRangeItem(data.Uuids, i, 1000);
                                List<long> seriesDataIndex = new List<long>();
                                List<VAPP> result = BAPP.GetViewModel(key, per);
                                seriesDataIndex = result.Select(r => r.RealCost).ToList();
                                string queryText = string.Empty;
                                queryText = string.Format(sql,
                                    @" , 
                                    (select SUM(r.cost) from report_cost_day r where r.group_id = u3.group_id) cost,
-1 city,
-1 city_code,
-1 firstuser
,recruit
,url
,websource
,pagecode
,typecode",
                                    string.Concat(" type = ", 23, " and cost in (", MyTools.StringJoin(" , ", seriesDataIndex), ")"));
                                if (i == 0)
                                {
                                    WriteAppReport(key, result, queryText, writer, true, false, dateRange);
                                }
                                else
                                {
                                    WriteAppReport(key, result, queryText, writer, false, false, dateRange);
                                }
                            }
                            break;
                        }
                    // AdvancedApp extends the APP columns with four lookups in APP_Sourcedict.
                    // Each lookup replaces a code column with its matching name but keeps the code
                    // column's alias, so appsource_code, shop_code, platform_code and devtag_code
                    // hold names in the result. The filter uses type code 26.
                    case DataType.AdvancedApp:
                        {
                            for (int item = MyTools.GetForTimes(data.Uuids, 1000), i = 0; i < item; i++)
                            {
                                List<string> per = MyTools.GetPerRangeItem(data.Uuids, i, 1000);
                                List<long> seriesDataIndex = new List<long>();
                                List<VAdvancedAPP> result = BAdvancedAPP.GetViewModel(key, per);
                                seriesDataIndex = result.Select(r => r.RealCost).ToList();
                                string queryText = string.Empty;
                                queryText = string.Format(sql,
                                    @" , 
                                    (select SUM(r.cost) from report_cost_day r where r.group_id = u3.group_id) cost,
-1 city,
-1 city_code,
-1 firstuser
,recruit
,url
,websource
,pagecode
,typecode
,(Select appsource_name from APP_Sourcedict WHERE appsource_code = u3.appsource_code) appsource_code
,(Select shop_name from APP_Sourcedict WHERE shop_code = u3.shop_code) shop_code
,(Select platform_name from APP_Sourcedict WHERE platform_code = u3.platform_code) platform_code
,(Select devtag_name from APP_Sourcedict WHERE devtag_code = u3.devtag_code) devtag_code
",
                                    string.Concat(" type = ", 26, " and cost in (", MyTools.StringJoin(" , ", seriesDataIndex), ")"));
                                if (i == 0)
                                {
                                    // Rows go to WriteAppReportRows rather than WriteAppReport,
                                    // with the same first-pass flag pattern.
                                    WriteAppReportRows(key, result, queryText, writer, true, false, dateRange);
                                }
                                else
                                {
                                    WriteAppReportRows(key, result, queryText, writer, false, false, dateRange);
                                }
                            }
                            break;

                        }
                    // AdvancedCss builds the same column list as AdvancedApp, but its filter uses
                    // type code 23, the same as APP.
                    case DataType.AdvancedCss:
                        {
                            for (int item = MyTools.GetForTimes(data.Uuids, 1000), i = 0; i < item; i++)
                            {
                                List<string> per = MyTools.GetPerRangeItem(data.Uuids, i, 1000);
                                List<long> seriesDataIndex = new List<long>();
                                List<VAdvancedCss> result = BAdvancedCss.GetViewModel(key, per);
                                seriesDataIndex = result.Select(r => r.RealCost).ToList();
                                string queryText = string.Empty;
                                queryText = string.Format(sql,
                                    @" , 
                                    (select SUM(r.cost) from report_cost_day r where r.group_id = u3.group_id) cost,
-1 city,
-1 city_code,
-1 firstuser
,recruit
,url
,websource
,pagecode
,typecode
,(Select appsource_name from APP_Sourcedict WHERE appsource_code = u3.appsource_code) appsource_code
,(Select shop_name from APP_Sourcedict WHERE shop_code = u3.shop_code) shop_code
,(Select platform_name from APP_Sourcedict WHERE platform_code = u3.platform_code) platform_code
,(Select devtag_name from APP_Sourcedict WHERE devtag_code = u3.devtag_code) devtag_code
",
                                    string.Concat(" type = ", 23, " and cost in (", MyTools.StringJoin(" , ", seriesDataIndex), ")"));
                                if (i == 0)
                                {
                                    // Rows go to WriteCssReportRows, with true as the first flag
                                    // only on pass 0.
                                    WriteCssReportRows(key, result, queryText, writer, true, false, dateRange);
                                }
                                else
                                {
                                    WriteCssReportRows(key, result, queryText, writer, false, false, dateRange);
                                }
                            }
                            break;
                        }
                    // Any DataType not listed above writes nothing.
                    default:
                        break;
                }
            }
        }
        #endregion
    }
}
