using Pro.DalInterface;
using Pro.DalSqlite;

namespace DataAccessLayer
{
	/// <summary>
	/// Holds one shared data-access object per stored entity, created by the static field
	/// initializers the first time the class is used, so every caller gets the same instance for
	/// the life of the process. If any constructor below throws, the type initializer fails and
	/// every later access to any field raises TypeInitializationException, not just access to the
	/// failing one. Initializers run in the order written, so a constructor that reads another
	/// field of this class must come after that field.
	/// </summary>
	internal class DalRegistry
	{
		/// <summary>
		/// The fields are not readonly, so any code in the assembly can replace an instance, and
		/// every later caller then sees the replacement.
		/// </summary>
		internal static ICustomDbOper CustomDbOper = new CustomDbOper();

		internal static Pro.DalInterface.Shenma.IReportDay ShenmaReportDay = new Pro.DalSqlite.Shenma.DReportDay();

		internal static Pro.DalInterface.Shenma.IGroup ShenmaGroup = new Pro.DalSqlite.Shenma.DGroup();

		internal static Pro.DalInterface.Shenma.IKeyWord ShenmaKeyWord = new Pro.DalSqlite.Shenma.DKeyWord();

		internal static Pro.DalInterface.Shenma.IPlan ShenmaPlan = new Pro.DalSqlite.Shenma.DPlan();

		internal static Pro.DalInterface.Shenma.ISublink ShenmaSublink = new Pro.DalSqlite.Shenma.DSublink();
	}
}
