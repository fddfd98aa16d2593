/*
 * Exposes the base folder-keyword operations through a public class with a parameterless
 * constructor.
 */
using Pro.Bidding.Model.Common;
using Pro.Bidding.SQLite;
using Pro.BidSogou.Model.BidData;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using System.Data.Common;

namespace Pro.BidSogou.Bll.BidData
{
	public class BBidFolderKeyword : BBidFolderKeywordBase
	{
public BBidFolderKeyword() { }
}
}
