using System.Collections.Generic;

namespace Pro.DalInterface.Shenma
{
    /// <summary>
    /// Shenma plans of the desktop database.
    /// </summary>
    public interface IPlan
    {
        /// <summary>
        /// Every plan, with the fields whose flag is set.
        /// </summary>
        List<Pro.Model.Shenma.VPlan> GetDataList(Dictionary<Pro.Model.Shenma.EPlan, bool> DicBools);

        /// <summary>Writes the plan rows of the lines in a transaction the caller commits.</summary>
        void ExecuteTransaction(Pro.Model.DBKey key, List<Pro.Model.Common.BatchHelper> lines, out System.Data.Common.DbTransaction transaction);
    }

    /// <summary>
    /// Shenma keywords of the desktop database.
    /// </summary>
    public interface IKeyWord
    {
        /// <summary>The account database's pooled connection.</summary>
        System.Data.Common.DbConnection GetDbConnection(Pro.Model.DBKey key);

        /// <summary>Writes the keyword rows of the lines in a transaction the caller commits.</summary>
        void ExecuteTransaction(Pro.Model.DBKey key, List<Pro.Model.Common.BatchHelper> lines, out System.Data.Common.DbTransaction transaction);
    }

    /// <summary>
    /// Shenma golden-position extensions of the desktop database.
    /// </summary>
    public interface IAdvancedGolden
    {
    }
}

namespace Pro.DalInterface.Baidu
{
    /// <summary>
    /// Baidu plans of the desktop database.
    /// </summary>
    public interface IPlan
    {
    }

    /// <summary>
    /// Baidu keywords of the desktop database.
    /// </summary>
    public interface IKeyWord
    {
    }
}
