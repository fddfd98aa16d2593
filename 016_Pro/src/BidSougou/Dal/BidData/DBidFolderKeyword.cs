/*
 * Adds no members of its own, so all behavior comes from DBidFolderKeywordBase.
 */
using Pro.BidSogou.Model.BidData;
using Pro.Common;

namespace Pro.BidSogou.Dal.BidData
{
	/// <summary>
	/// BidFolderKeywords表数据访问类
	/// </summary>
	public class DBidFolderKeyword : DBidFolderKeywordBase
	{
		#region 构造函数

		/// <summary>
		/// Empty body; only the implicit base parameterless constructor runs.
		/// </summary>
		public DBidFolderKeyword()
		{
		}

		#endregion
	}
}
