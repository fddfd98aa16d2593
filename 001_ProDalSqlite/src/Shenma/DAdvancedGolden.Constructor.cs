/*
 * Sets TableName from the VAdvancedGolden model type when constructed, and declares a nested
 * QueryState holding flags and a result list.
 */
using Pro.Model.Shenma;
using Pro.DalInterface.Shenma;
using System.Collections.Generic;
using Pro.Common;

namespace Pro.DalSqlite.Shenma
{
    public partial class DAdvancedGolden : DParentInterface, IAdvancedGolden
    {
        public DAdvancedGolden()
        {
            // TableName is filled in here, so each new instance carries it before any other member
            // runs.
            TableName = sql.GetTableName<VAdvancedGolden>();
        }

        private sealed partial class QueryState
        {
            public Dictionary<EAdvancedGolden, bool> DicBools;
            public List<VAdvancedGolden> list;
        }
    }
}
