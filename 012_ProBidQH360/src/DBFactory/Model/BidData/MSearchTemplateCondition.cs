/*
 * Describes one condition of a search template: its search type, a sign and the condition body
 * stored as serialized JSON text. ConditionType is not stored but derived from SearchType.
 * DeserializeCondition uses that type to decide whether the text is read as a list of SqlWhere
 * filters or as a single SqlGroup. It returns object, so callers must test the runtime type of the
 * result.
 */
using Pro.BidQH360.BidManager.Enum;
using Pro.BidSqlite;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Pro.BidQH360.DBFactory.Model.BidData
{
    public class MSearchTemplateCondition
    {
        /// <summary>
        /// 条件类型
        /// </summary>
        public EConditionType ConditionType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Only Tabs maps to Group; every other SearchType value maps to Where.
                switch (SearchType)
                {
                    case ESearchType.Tabs:
                        return EConditionType.Group;
                    default:
                        return EConditionType.Where;
                }
            }
        }





        /// <summary>
        /// 查询类型
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ESearchType _SearchType;
        /// <summary>
        /// 查询类型
        /// </summary>
        public ESearchType SearchType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _SearchType;

            // Changing SearchType also changes ConditionType, and therefore how Condition is
            // parsed, so set it before calling DeserializeCondition.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _SearchType = value;
        }

        /// <summary>
        /// 查询条件
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SearchSign _SearchSign;
        /// <summary>
        /// 查询条件
        /// </summary>
        public SearchSign SearchSign
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _SearchSign;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _SearchSign = value;
        }

        /// <summary>
        /// 查询条件(序列化文本)
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Condition;
        /// <summary>
        /// 查询条件(序列化文本
        /// </summary>
        public string Condition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _Condition;

            // The text must match the shape implied by SearchType: a JSON list of SqlWhere for
            // Where conditions, and one SqlGroup object for Tabs conditions.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _Condition = value;
        }


        /// <summary>
        /// 解析Condition
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object DeserializeCondition()
        {
            try
            {
                object o = null;
                // A null Condition gives an empty List<SqlWhere> even for a Tabs condition, so a
                // Group-type condition does not always yield a SqlGroup.
                if (Condition == null) return new List<SqlWhere>();
                if (ConditionType == EConditionType.Where)
                {
                    o = Pro.Common.MyJson.Deserialize<List<SqlWhere>>(Condition);
                }
                else if (ConditionType == EConditionType.Group)
                {
                    // For example, SearchType Tabs makes ConditionType Group, so the text is read
                    // as one SqlGroup object rather than a list.
                    o = Pro.Common.MyJson.Deserialize<SqlGroup>(Condition);
                }
                else
                {
                    o = new List<SqlWhere>();
                }
                return o;
            }
            catch (Exception ex)
            {
                // Any parse failure is logged and swallowed, and the caller gets an empty
                // List<SqlWhere>, which looks the same as a condition with no filters.
                Common.BidQH360Log.BidQH360.Print.Error("Condition Deserialize fail", ex);
                return new List<SqlWhere>();
            }
        }



    }
}
