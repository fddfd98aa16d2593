/*
 * Builds a parameterized SQLite UPDATE command for the BidFolder table that writes only the
 * columns whose Is* flag is set on the model. Each flagged column adds a "column = @column, "
 * fragment to the SQL text and a parameter of the same name holding the model's value, so
 * placeholder and parameter pair up by name. The trailing separator goes to RemoveLast and " WHERE
 * " follows, and the condition is then either a Folderuuid match or the caller's conditions from
 * MySQLTools.GetWhere. With no flag set, a query that changes nothing is returned instead.
 */
using ColumnName = Pro.BidQH360.Model.BidData.ColumnName;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidQH360.Model.BidData;
using Pro.BidSqlite;

namespace Pro.BidQH360.Dal.BidData
{
    public class DBidFolder : DBidFolderBase
    {
		/// <summary>
        /// 得到更新标讯分类对象命令对象
        /// </summary>
        /// <param name="connection">数据库连接对象</param>
        /// <param name="model">标讯分类对象</param>
        /// <param name="wheres">附加的查询条件</param>
        /// <returns></returns>
        public virtual ICommand GetUpdateCommandContainId(DbConnection connection, MBidFolder model, List<SqlWhere> wheres)
        {
            // Accumulates the SQL text, while pars below collects the SQLite parameters in the
            // same order as their placeholders are appended.
            var builder = new MySqlString(2048);
            // Set by every flagged column below; if it stays false no SET assignment exists and
            // the dummy command is returned.
            bool flag = false;
			var pars = new List<SQLiteParameter>();

            // 构建构建command对象--开始
            builder.Append("UPDATE BidFolder SET ");
            // The same pattern repeats for each column: the fragment's placeholder and the
            // parameter's ParameterName both come from GetColumnString, so they match.
            if (model.IsFolderuuid)//分类uerid
            {
                flag = true;
                builder.Append(string.Concat(MBidFolderBase.GetColumnString(ColumnName.EBidFolder.Folderuuid), " = @", MBidFolderBase.GetColumnString(ColumnName.EBidFolder.Folderuuid), ", "));

                pars.Add(new SQLiteParameter() { ParameterName = MBidFolderBase.GetColumnString(ColumnName.EBidFolder.Folderuuid), Value = model.Folderuuid });
            }
            if (model.IsFolderType)//分类类型（1=公司或人员分类，2=关键字分类，3=全部标讯分类）
            {
                flag = true;
                builder.Append(string.Concat(MBidFolderBase.GetColumnString(ColumnName.EBidFolder.FolderType), " = @", MBidFolderBase.GetColumnString(ColumnName.EBidFolder.FolderType), ", "));

                pars.Add(new SQLiteParameter() { ParameterName = MBidFolderBase.GetColumnString(ColumnName.EBidFolder.FolderType), Value = model.FolderType });
            }
            if (model.IsServerid)//分类服务器数据库编号
            {
                flag = true;
                builder.Append(string.Concat(MBidFolderBase.GetColumnString(ColumnName.EBidFolder.Serverid), " = @", MBidFolderBase.GetColumnString(ColumnName.EBidFolder.Serverid), ", "));

                pars.Add(new SQLiteParameter() { ParameterName = MBidFolderBase.GetColumnString(ColumnName.EBidFolder.Serverid), Value = model.Serverid });
            }
            if (model.IsName)//分类名称
            {
                flag = true;
                builder.Append(string.Concat(MBidFolderBase.GetColumnString(ColumnName.EBidFolder.Name), " = @", MBidFolderBase.GetColumnString(ColumnName.EBidFolder.Name), ", "));

                pars.Add(new SQLiteParameter() { ParameterName = MBidFolderBase.GetColumnString(ColumnName.EBidFolder.Name), Value = model.Name });
            }
            if (model.IsPause)//暂停(0=否，1=是)
            {
                flag = true;
                builder.Append(string.Concat(MBidFolderBase.GetColumnString(ColumnName.EBidFolder.Pause), " = @", MBidFolderBase.GetColumnString(ColumnName.EBidFolder.Pause), ", "));

                pars.Add(new SQLiteParameter() { ParameterName = MBidFolderBase.GetColumnString(ColumnName.EBidFolder.Pause), Value = model.Pause });
            }
            if (model.IsBiddingRules)//标讯规则
            {
                flag = true;
                builder.Append(string.Concat(MBidFolderBase.GetColumnString(ColumnName.EBidFolder.BiddingRules), " = @", MBidFolderBase.GetColumnString(ColumnName.EBidFolder.BiddingRules), ", "));

                pars.Add(new SQLiteParameter() { ParameterName = MBidFolderBase.GetColumnString(ColumnName.EBidFolder.BiddingRules), Value = model.BiddingRules });
            }
            if (model.IsPinyin)//本名称拼音
            {
                flag = true;
                builder.Append(string.Concat(MBidFolderBase.GetColumnString(ColumnName.EBidFolder.Pinyin), " = @", MBidFolderBase.GetColumnString(ColumnName.EBidFolder.Pinyin), ", "));

                pars.Add(new SQLiteParameter() { ParameterName = MBidFolderBase.GetColumnString(ColumnName.EBidFolder.Pinyin), Value = model.Pinyin });
            }
            if (model.IsCreateTime)//创建时间
            {
                flag = true;
                builder.Append(string.Concat(MBidFolderBase.GetColumnString(ColumnName.EBidFolder.CreateTime), " = @", MBidFolderBase.GetColumnString(ColumnName.EBidFolder.CreateTime), ", "));

                pars.Add(new SQLiteParameter() { ParameterName = MBidFolderBase.GetColumnString(ColumnName.EBidFolder.CreateTime), Value = model.CreateTime });
            }
            if (model.IsUpdateTime)//修改时间
            {
                flag = true;
                builder.Append(string.Concat(MBidFolderBase.GetColumnString(ColumnName.EBidFolder.UpdateTime), " = @", MBidFolderBase.GetColumnString(ColumnName.EBidFolder.UpdateTime), ", "));

                pars.Add(new SQLiteParameter() { ParameterName = MBidFolderBase.GetColumnString(ColumnName.EBidFolder.UpdateTime), Value = model.UpdateTime });
            }
                        // Every fragment ends with ", ", so with two flagged columns the text
                        // reads "UPDATE BidFolder SET a = @a, b = @b, " until this call drops the
                        // final separator.
                        builder.RemoveLast(", ");
            builder.Append(" WHERE ");
            // 构建构建command对象--结束

            #region 如果一个属性都不编辑，则构建一个虚拟command对象返回
            if (!flag)
            {   // 如果一个属性都不编辑
                // Without any assignment there would be nothing between SET and WHERE, which is
                // not valid SQL; this query's condition 1<1 is never true, so running it returns
                // no rows and modifies nothing.
                return new ICommand() { Connection = connection, SqlText = "SELECT 1+1 WHERE 1<1" };
            }
            #endregion

            #region 构建where语句--开始
            // A null list means updating the rows whose Folderuuid equals the model's Folderuuid,
            // even when Folderuuid is also one of the columns being set.
            if (wheres == null)
            {
                builder.Append(string.Concat(MBidFolderBase.GetColumnString(ColumnName.EBidFolder.Folderuuid), " = @", MBidFolderBase.GetColumnString(ColumnName.EBidFolder.Folderuuid)));
                
				// This name comes from the enum's ToString rather than GetColumnString, so binding
				// to the placeholder above works only while both give the same text.
				pars.Add(new SQLiteParameter() { ParameterName = ColumnName.EBidFolder.Folderuuid.ToString(), Value = model.Folderuuid });
            }
            else
            {
                // Conditions and their parameters are appended through the ref arguments, so the
                // SQL text and pars grow together.
                MySQLTools.GetWhere(wheres, ref builder, ref pars);
            }
            #endregion

            // 创建command
            ICommand cmd = new ICommand() { Connection = connection, SqlText = builder.ToString() };

            // Parameters are attached last, after GetWhere may have added its own, so the array
            // includes those as well.
            var dbParameters = pars.ToArray();

            cmd.Parameters = dbParameters;
            return cmd;
        }
    }
}
