/*
 * Carries the parameters of a data query: a DBKey, filter conditions, sort columns, a sort
 * direction suffix and a numeric level telling which kind of record to return. It only stores
 * these values; whoever reads it must interpret them.
 */
using System.Collections.Generic;
using Pro.Common;
using Pro.Model;

namespace Pro.ProBiddingAd.Common
{
    public class Querypara
    {
        private DBKey _dbKey;
        /// <summary>
        /// Defaults to 0, which is none of the documented levels 1 to 4.
        /// </summary>
        private int _queryType;

        /// <summary>
        /// Both lists start empty, so callers can add to them without a null check unless a setter
        /// replaces them with null.
        /// </summary>
        private List<SqlWhere> _sqlWheres = new List<SqlWhere>();
        private List<SqlSort> _sqlSorts = new List<SqlSort>();
        private string _sortColumnName = string.Empty;
        /// <summary>
        /// 方法属性
        /// </summary>
        public Querypara() { }

        /// <summary>
        /// 账户信息
        /// </summary>
        public DBKey DBKey
        {
            get { return this._dbKey; }
            set { this._dbKey = value; }
        }

        /// <summary>
        /// 查询范围信息(AccountId,CampaignId, AdGroupId, KeywordId)
        /// </summary>
        public List<SqlWhere> SqlWheres
        {
            get { return this._sqlWheres; }
            set { this._sqlWheres = value; }
        }

        /// <summary>
        /// 排序列
        /// </summary>
        public List<SqlSort> SqlSorts
        {
            get { return this._sqlSorts; }
            set { this._sqlSorts = value; }
        }

        /// <summary>
        /// 排序列 后缀传入值(增序为asc,降序为desc )
        /// </summary>
        public string SortColumnName
        {
            get { return this._sortColumnName; }
            set { this._sortColumnName = value; }
        }
        /// <summary>
        /// 01 返回账户   02 返回计划    03 返回组  04 返回关键词 
        /// </summary>
        public int QueryType
        {
            get { return this._queryType; }
            set { this._queryType = value; }
        }
    }

}
