/*
 * Data-access class for bid-folder keywords that adds only a parameterless constructor, so every
 * operation comes from DBidFolderKeywordBase.
 */
using Pro.BidShenma.Model.BidData;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidSqlite;
using System.Runtime.CompilerServices;

namespace Pro.BidShenma.Dal.BidData
{
    /// <summary>
    /// 竞价文件夹关键词数据访问类。
    /// (编号：{3F1ABC78-1F54-416F-90AC-6A1EAB44740E})
    /// </summary>
    public class DBidFolderKeyword : DBidFolderKeywordBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DBidFolderKeyword()
        {
        }
    }
}
