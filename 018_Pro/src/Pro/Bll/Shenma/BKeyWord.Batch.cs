using System.Collections.Generic;
using Pro.Common;
using Pro.Model.Common;
using Pro.Model.Enum;
using Pro.Model.Shenma;

namespace Pro.Bll.Shenma
{
    public partial class BKeyWord
    {
        /// <summary>
        /// Rows already seen in the current batch check (plan name + group name + keyword repeat
        /// tag); KeyWordBatchContain/KeyWordBatchSelect clear it at their start.
        /// </summary>
        private static readonly Dictionary<string, long> DicBatchRepeat = new Dictionary<string, long>();

        /// <summary>
        /// Fills model from one pasted import line, in the columns the keyword batch window reads
        /// (044 KeywordBatchValidate.GetDataModel): with withoutNames keyword, match type, price,
        /// visit URL, status; otherwise plan and group names first, then the same five. Missing or
        /// empty cells give the window's defaults (broad match, price 0.3, no URL, enabled). The
        /// plan, group and keyword ids come from batchHelper.
        /// </summary>
        private static void KeyWordBatchTran(bool withoutNames, BatchHelper batchHelper, string line, ref VKeyWord model)
        {
            string[] fields = new ReadCSV().GetBatchLine(line) ?? new string[0];
            int column = 0;
            string planName = string.Empty;
            string groupName = string.Empty;
            if (!withoutNames)
            {
                planName = Field(fields, 0);
                groupName = Field(fields, 1);
                column = 2;
            }

            string keyword = Field(fields, column);
            string match = Field(fields, column + 1);
            ShenmaEnum.MatchType matchType = ShenmaEnum.MatchType.Shenma_MathType_Widely;
            if (match.Contains("广泛")) matchType = ShenmaEnum.MatchType.Shenma_MathType_Widely;
            else if (match.Contains("短语")) matchType = ShenmaEnum.MatchType.Shenma_MathType_GroupCore;
            else if (match.Contains("精确")) matchType = ShenmaEnum.MatchType.Shenma_MathType_Exacet;

            double price;
            if (!double.TryParse(Field(fields, column + 2), out price)) price = 0.3;

            string url = Field(fields, column + 3);
            if (url.Length > 0 && !url.StartsWith("http://") && !url.StartsWith("https://")) url = "http://" + url;

            ShenmaEnum.Status pause = Field(fields, column + 4).Contains("暂停") ? ShenmaEnum.Status.Close : ShenmaEnum.Status.Open;

            if (model == null) model = new VKeyWord();
            model.KeyWorduuid = string.IsNullOrEmpty(batchHelper.Itemuuid) ? MyTools.NewGuid() : batchHelper.Itemuuid;
            model.KeyWordID = batchHelper.Itemid;
            model.Planuuid = batchHelper.Planuuid;
            model.PlanID = batchHelper.Planid;
            model.Groupuuid = batchHelper.Groupuuid;
            model.GroupID = batchHelper.Groupid;
            model.KeyWord = keyword;
            model.MatchType = matchType;
            model.Price = price;
            model.Url = url;
            model.Pause = pause;
            model.RepeatTag = MyTools.GetRepeatTag(keyword);
            model.VPlanName = planName.Trim();
            model.VGroupName = groupName.Trim();
        }

        private static string Field(string[] fields, int column)
        {
            return fields.Length > column && !string.IsNullOrEmpty(fields[column]) ? fields[column] : string.Empty;
        }
    }
}
