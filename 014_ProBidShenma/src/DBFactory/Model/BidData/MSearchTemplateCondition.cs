/*
 * Holds one search condition of a template. SearchType decides whether Condition's JSON text is a
 * list of SqlWhere filters or a single SqlGroup, and DeserializeCondition turns that text back
 * into the matching object.
 */
using Pro.BidSqlite;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Pro.Common;

namespace Pro.BidShenma.DBFactory.Model.BidData
{
    public class MSearchTemplateCondition
    {
        /// <summary>
        /// Only Tabs maps to Group. Every other search type, including the constructor's default
        /// Pause, falls to Where.
        /// </summary>
        public Pro.BidShenma.BidManager.Enum.EConditionType ConditionType
        {
            get
            {
                switch (SearchType)
                {
                    case Pro.BidShenma.BidManager.Enum.ESearchType.Tabs:
                        return Pro.BidShenma.BidManager.Enum.EConditionType.Group;
                    case Pro.BidShenma.BidManager.Enum.ESearchType.IP:
                    case Pro.BidShenma.BidManager.Enum.ESearchType.KeyWord:
                    case Pro.BidShenma.BidManager.Enum.ESearchType.NegativeKeyWord:
                    case Pro.BidShenma.BidManager.Enum.ESearchType.LinkText:
                    case Pro.BidShenma.BidManager.Enum.ESearchType.LinkUrl:
                    default:
                        return Pro.BidShenma.BidManager.Enum.EConditionType.Where;
                }
            }
        }

        public Pro.BidShenma.BidManager.Enum.ESearchType SearchType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public SearchSign SearchSign
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// JSON text whose shape must match ConditionType, since DeserializeCondition reads it
        /// according to that type.
        /// </summary>
        public string Condition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// Returns object, so callers must test for List&lt;SqlWhere&gt; or SqlGroup. A null
        /// Condition or any deserialization error yields an empty SqlWhere list, and the error is
        /// logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object DeserializeCondition()
        {
            try
            {
                object condition = null;
                if (Condition == null)
                    return new List<SqlWhere>();
                if (ConditionType == Pro.BidShenma.BidManager.Enum.EConditionType.Where)
                    condition = MyJson.Deserialize<List<SqlWhere>>(this.Condition);
                else if (ConditionType == Pro.BidShenma.BidManager.Enum.EConditionType.Group)
                    condition = MyJson.Deserialize<SqlGroup>(this.Condition);
                else
                    condition = new List<SqlWhere>();
                return condition;
            }
            catch (System.Exception e)
            {

                Pro.BidShenma.Common.BidShenmaLog.BidShenma.Print.Error($"Deserialize [Load Configs Error]", e);
                return new List<SqlWhere>();
            }
        }
        /// <summary>
        /// Starts as Pause, so a new condition deserializes as a Where list until SearchType is
        /// changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MSearchTemplateCondition()
        {
            SearchType = Pro.BidShenma.BidManager.Enum.ESearchType.Pause;
        }
    }
}
