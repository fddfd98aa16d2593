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
    }

    /// <summary>
    /// Shenma keywords of the desktop database.
    /// </summary>
    public interface IKeyWord
    {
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
