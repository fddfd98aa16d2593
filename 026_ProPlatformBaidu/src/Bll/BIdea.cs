using System;
using System.Collections.Generic;
using Pro.Log;
using Pro.Model;
using Pro.Model.Baidu;

namespace Pro.Bll.Baidu
{
    /// <summary>
    /// The Baidu ideas of an account's local database (Baidu_Idea): their links.
    /// </summary>
    public class BIdea
    {
        /// <summary>
        /// The ideas the conditions select; null on error.
        /// </summary>
        public static List<VIdea> GetList(DBKey key, List<SqlWhere> wheres)
        {
            try
            {
                return BaiduTables.IdeaTable(key).GetList(wheres, null);
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error("读取百度创意失败:" + key, ex);
                return null;
            }
        }
    }
}
