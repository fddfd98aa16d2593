using System.Collections.Generic;

namespace Pro.BidShenma.Bll.BidData
{
    /// <summary>
    /// 关联的表关系
    /// </summary>
    public class LocalTabRelation
    {
        /// <summary>
        /// 关系ID
        /// </summary>
        public long TabRelationID;
        /// <summary>
        /// 此关系中包含的表
        /// </summary>
        public List<long> Tabs;
        public LocalTabRelation()
        {
            // -1 marks a relation that has no ID yet. Tabs is left null, so callers must create
            // the list before adding to it.
            TabRelationID = -1;
        }
    }
}
