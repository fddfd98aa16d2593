using Pro.DalInterface;
#if DAL_ABSENT // data-access classes that stand in no part and that nothing reads: kept, not compiled
using Pro.DalInterface.Bidding;
#endif
using Pro.DalSqlite;
#if DAL_ABSENT
using Pro.DalSqlite.Bidding;
#endif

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

#if DAL_ABSENT
		internal static IBidding BiddingService = new DBidding();

		internal static ITaskLog TaskLog = new DTaskLog();

		/// <summary>
		/// The bidding, ProConfig and QH360 stores each have their own IDBVersion, from separate
		/// namespaces. They are not interchangeable, so pick the field matching the store being
		/// checked.
		/// </summary>
		internal static IDBVersion BiddingDbVersion = new DDBVersion();

		internal static IBiddingRules BiddingRules = new DBiddingRules();

		internal static IFolder BiddingFolder = new DFolder();

		internal static IFolderRelation BiddingFolderRelation = new DFolderRelation();

		internal static ITask BiddingTask = new DTask();

		internal static IBidKeywordRankDetail BidKeywordRankDetail = new DBidKeywordRankDetail();

		internal static IBidRankMemory BidRankMemory = new DBidRankMemory();

		internal static IBidRankMemoryDetail BidRankMemoryDetail = new DBidRankMemoryDetail();

		/// <summary>
		/// These interface and class names keep the "Acoount" spelling. Renaming them here without
		/// renaming the declarations would not compile.
		/// </summary>
		internal static Pro.DalInterface.Baidu.IAcoountInfoLog BaiduAccountInfoLog = new Pro.DalSqlite.Baidu.DAcoountInfoLog();

		internal static Pro.DalInterface.Baidu.IMonitor BaiduMonitor = new Pro.DalSqlite.Baidu.DMonitor();

		internal static Pro.DalInterface.Baidu.IReport BaiduReport = new Pro.DalSqlite.Baidu.DReport();

		internal static Pro.DalInterface.Baidu.IReportDay BaiduReportDay = new Pro.DalSqlite.Baidu.DReportDay();

		internal static Pro.DalInterface.Baidu.IAdvanceSearch BaiduAdvanceSearch = new Pro.DalSqlite.Baidu.DAdvanceSearch();

		internal static Pro.DalInterface.Baidu.IAccount BaiduAccount = new Pro.DalSqlite.Baidu.DAccount();

		internal static Pro.DalInterface.Baidu.IGroup BaiduGroup = new Pro.DalSqlite.Baidu.DGroup();

		internal static Pro.DalInterface.Baidu.IIdea BaiduIdea = new Pro.DalSqlite.Baidu.DIdea();
#endif

		internal static Pro.DalInterface.Baidu.IKeyWord BaiduKeyWord = new Pro.DalSqlite.Baidu.DKeyWord();

		internal static Pro.DalInterface.Baidu.IPlan BaiduPlan = new Pro.DalSqlite.Baidu.DPlan();

#if DAL_ABSENT
		internal static Pro.DalInterface.Baidu.ISublink BaiduSublink = new Pro.DalSqlite.Baidu.DSublink();

		internal static Pro.DalInterface.Baidu.IBidShowRank BaiduBidShowRank = new Pro.DalSqlite.Baidu.DBidShowRank();

		internal static Pro.DalInterface.ProConfig.IConfig ProConfig = new Pro.DalSqlite.ProConfig.DConfig();

		internal static Pro.DalInterface.ProConfig.IConfigDetails ProConfigDetails = new Pro.DalSqlite.ProConfig.DConfigDetails();

		/// <summary>
		/// This is the ProConfig version object. It is a different type from BiddingDbVersion and
		/// Qh360DbVersion even though the interface names match.
		/// </summary>
		internal static Pro.DalInterface.ProConfig.IDBVersion ProConfigDbVersion = new Pro.DalSqlite.ProConfig.DDBVersion();

		internal static Pro.DalInterface.QH360.IAcoountInfoLog Qh360AccountInfoLog = new Pro.DalSqlite.QH360.DAcoountInfoLog();

		internal static Pro.DalInterface.QH360.IAdvanceSearch Qh360AdvanceSearch = new Pro.DalSqlite.QH360.DAdvanceSearch();

		internal static Pro.DalInterface.QH360.IReport Qh360Report = new Pro.DalSqlite.QH360.DReport();

		internal static Pro.DalInterface.QH360.IReportDay Qh360ReportDay = new Pro.DalSqlite.QH360.DReportDay();

		internal static Pro.DalInterface.QH360.IAccount Qh360Account = new Pro.DalSqlite.QH360.DAccount();

		/// <summary>
		/// This is the QH360 version object, separate from the bidding and ProConfig ones.
		/// </summary>
		internal static Pro.DalInterface.QH360.IDBVersion Qh360DbVersion = new Pro.DalSqlite.QH360.DDBVersion();

		internal static Pro.DalInterface.QH360.IGroup Qh360Group = new Pro.DalSqlite.QH360.DGroup();

		internal static Pro.DalInterface.QH360.IIdea Qh360Idea = new Pro.DalSqlite.QH360.DIdea();

		internal static Pro.DalInterface.QH360.IKeyWord Qh360KeyWord = new Pro.DalSqlite.QH360.DKeyWord();

		internal static Pro.DalInterface.QH360.IPlan Qh360Plan = new Pro.DalSqlite.QH360.DPlan();

		internal static Pro.DalInterface.QH360.ISublink Qh360Sublink = new Pro.DalSqlite.QH360.DSublink();

		internal static Pro.DalInterface.QH360.IImage Qh360Image = new Pro.DalSqlite.QH360.DImage();

		internal static Pro.DalInterface.QH360.IPhone Qh360Phone = new Pro.DalSqlite.QH360.DPhone();

		internal static Pro.DalInterface.Sogou.IAccount SogouAccount = new Pro.DalSqlite.Sogou.DAccount();

		internal static Pro.DalInterface.Sogou.IExIdea SogouExIdea = new Pro.DalSqlite.Sogou.DExIdea();

		internal static Pro.DalInterface.Sogou.IGroup SogouGroup = new Pro.DalSqlite.Sogou.DGroup();

		internal static Pro.DalInterface.Sogou.IIdea SogouIdea = new Pro.DalSqlite.Sogou.DIdea();

		internal static Pro.DalInterface.Sogou.IPlan SogouPlan = new Pro.DalSqlite.Sogou.DPlan();

		internal static Pro.DalInterface.Sogou.IKeyWord SogouKeyWord = new Pro.DalSqlite.Sogou.DKeyWord();

		internal static Pro.DalInterface.Sogou.IExIdeaSubChainType SogouExIdeaSubChainType = new Pro.DalSqlite.Sogou.DExIdeaSubChainType();

		internal static Pro.DalInterface.Sogou.IExIdeaPicType SogouExIdeaPicType = new Pro.DalSqlite.Sogou.DExIdeaPicType();

		internal static Pro.DalInterface.Sogou.IAccountInfoLog SogouAccountInfoLog = new Pro.DalSqlite.Sogou.DAccountInfoLog();

		internal static Pro.DalInterface.Shenma.IAdvancedCss ShenmaAdvancedCss = new Pro.DalSqlite.Shenma.DAdvancedCss();

		internal static Pro.DalInterface.Shenma.IAdvancedAPP ShenmaAdvancedApp = new Pro.DalSqlite.Shenma.DAdvancedAPP();

		internal static Pro.DalInterface.Shenma.IReport ShenmaReport = new Pro.DalSqlite.Shenma.DReport();
#endif

		internal static Pro.DalInterface.Shenma.IReportDay ShenmaReportDay = new Pro.DalSqlite.Shenma.DReportDay();

#if DAL_ABSENT
		internal static Pro.DalInterface.Shenma.IAccount ShenmaAccount = new Pro.DalSqlite.Shenma.DAccount();
#endif

		internal static Pro.DalInterface.Shenma.IGroup ShenmaGroup = new Pro.DalSqlite.Shenma.DGroup();

#if DAL_ABSENT
		internal static Pro.DalInterface.Shenma.IIdea ShenmaIdea = new Pro.DalSqlite.Shenma.DIdea();
#endif

		internal static Pro.DalInterface.Shenma.IKeyWord ShenmaKeyWord = new Pro.DalSqlite.Shenma.DKeyWord();

		internal static Pro.DalInterface.Shenma.IPlan ShenmaPlan = new Pro.DalSqlite.Shenma.DPlan();

		internal static Pro.DalInterface.Shenma.ISublink ShenmaSublink = new Pro.DalSqlite.Shenma.DSublink();

#if DAL_ABSENT
		internal static Pro.DalInterface.Shenma.IPhone ShenmaPhone = new Pro.DalSqlite.Shenma.DPhone();

		internal static Pro.DalInterface.Shenma.IAPP ShenmaApp = new Pro.DalSqlite.Shenma.DAPP();

		/// <summary>
		/// QH360Report.IReportDay is a different type from QH360.IReportDay behind Qh360ReportDay.
		/// The field names differ, so the two daily-report stores are not mixed up.
		/// </summary>
		internal static Pro.DalInterface.QH360Report.IReportDay Qh360DailyReport = new Pro.DalSqlite.QH360Report.DReportDay();

		internal static Pro.DalInterface.QH360Report.IReportIdea Qh360ReportIdea = new Pro.DalSqlite.QH360Report.DReportIdea();

		internal static Pro.DalInterface.QH360Report.IReportRegion Qh360ReportRegion = new Pro.DalSqlite.QH360Report.DReportRegion();

		internal static Pro.DalInterface.QH360Report.IReportSublink Qh360ReportSublink = new Pro.DalSqlite.QH360Report.DReportSublink();

		internal static Pro.DalInterface.QH360Report.IReportQueryword Qh360ReportQueryWord = new Pro.DalSqlite.QH360Report.DReportQueryword();

		internal static Pro.DalInterface.QH360Report.IReportKeyword Qh360ReportKeyword = new Pro.DalSqlite.QH360Report.DReportKeyword();

		/// <summary>
		/// This is the only field drawn from the QH360ReportFile namespace, while the fields around
		/// it come from QH360Report.
		/// </summary>
		internal static Pro.DalInterface.QH360ReportFile.IReportFile Qh360ReportFile = new Pro.DalSqlite.QH360ReportFile.DReportFile();

		internal static Pro.DalInterface.QH360Report.IReportAccountInfo Qh360ReportAccountInfo = new Pro.DalSqlite.QH360Report.DReportAccountInfo();

		internal static Pro.DalInterface.QH360Report.IReportAccountData Qh360ReportAccountData = new Pro.DalSqlite.QH360Report.DReportAccountData();
#endif
	}
}
