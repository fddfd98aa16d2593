/*
 * Builds, without running it, a parameterized SQLite UPDATE command for a bid-folder model that
 * writes only the columns whose Is flag is set on the model. Each flagged column adds one SET
 * clause ending in a comma to the SQL text, and a parameter whose name matches its @ placeholder.
 * The trailing comma is then removed and a WHERE part is added. If no column is flagged, a command
 * with only the connection and a resource text is returned instead. Otherwise the condition either
 * matches the model's folder uuid or is built from the caller's conditions by MySQLTools.GetWhere.
 */
using Pro.BidShenma.Model.BidData;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using Pro.BidSqlite;
using System.Runtime.CompilerServices;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Dal.BidData
{
    /// <summary>
    /// 竞价文件夹数据访问类。
    /// (编号：{B54F871B-7ABC-431C-8749-8E2C09BD4ACB})
    /// </summary>
    public class DBidFolder : DBidFolderBase
    {
        /// <summary>
        /// Does nothing beyond the base constructor; all query behaviour beyond the update builder
        /// comes from DBidFolderBase.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DBidFolder()
        {
        }

        /// <summary>
        /// 得到执行 UPDATE 的命令。
        /// </summary>
        /// <param name="connection">连接</param>
        /// <param name="model">竞价文件夹</param>
        /// <param name="wheres">条件，如果为 null 则按文件夹编号更新。</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetUpdateCommandContainId(DbConnection connection, MBidFolder model, List<SqlWhere> wheres)
        {
            MySqlString sqlText = new MySqlString(2048);
            // Becomes true once any column is flagged; the check after the loop uses it to decide
            // whether a real statement is returned.
            Boolean hasValue = false;
            // Collected in the same order as the SET clauses, and each parameter name equals the
            // placeholder text written into the SQL.
            List<SQLiteParameter> parametersList = new List<SQLiteParameter>();
            // Starts the statement with a fixed text from the string resource table; the SET
            // clauses are appended right after it with no separator.
            sqlText.Append(StringResource.GetText(16878));
            // Columns whose flag is false are left out entirely, so their stored values stay as
            // they are; the eight blocks below repeat this pattern per column.
            if (model.IsFolderuuid)
            {
                hasValue = true;
                // With, for example, two flagged columns, this gives two "`col` = @col," clauses
                // in a row, and only the last comma is left to strip.
                sqlText.Append($@"`{MBidFolderBase.GetColumnString(ColumnName.EBidFolder.Folderuuid)}` = @{MBidFolderBase.GetColumnString(ColumnName.EBidFolder.Folderuuid)},");
                parametersList.Add(new SQLiteParameter()
                {
                    ParameterName = MBidFolderBase.GetColumnString(ColumnName.EBidFolder.Folderuuid),
                    Value = model.Folderuuid
                });
            }
            if (model.IsFolderType)
            {
                hasValue = true;
                sqlText.Append($@"`{MBidFolderBase.GetColumnString(ColumnName.EBidFolder.FolderType)}` = @{MBidFolderBase.GetColumnString(ColumnName.EBidFolder.FolderType)},");
                parametersList.Add(new SQLiteParameter()
                {
                    ParameterName = MBidFolderBase.GetColumnString(ColumnName.EBidFolder.FolderType),
                    Value = model.FolderType
                });
            }
            if (model.IsServerid)
            {
                hasValue = true;
                sqlText.Append($@"`{MBidFolderBase.GetColumnString(ColumnName.EBidFolder.Serverid)}` = @{MBidFolderBase.GetColumnString(ColumnName.EBidFolder.Serverid)},");
                parametersList.Add(new SQLiteParameter()
                {
                    ParameterName = MBidFolderBase.GetColumnString(ColumnName.EBidFolder.Serverid),
                    Value = model.Serverid
                });
            }
            if (model.IsName)
            {
                hasValue = true;
                sqlText.Append($@"`{MBidFolderBase.GetColumnString(ColumnName.EBidFolder.Name)}` = @{MBidFolderBase.GetColumnString(ColumnName.EBidFolder.Name)},");
                parametersList.Add(new SQLiteParameter()
                {
                    ParameterName = MBidFolderBase.GetColumnString(ColumnName.EBidFolder.Name),
                    Value = model.Name
                });
            }
            if (model.IsPause)
            {
                hasValue = true;
                sqlText.Append($@"`{MBidFolderBase.GetColumnString(ColumnName.EBidFolder.Pause)}` = @{MBidFolderBase.GetColumnString(ColumnName.EBidFolder.Pause)},");
                parametersList.Add(new SQLiteParameter()
                {
                    ParameterName = MBidFolderBase.GetColumnString(ColumnName.EBidFolder.Pause),
                    Value = model.Pause
                });
            }
            if (model.IsBiddingRules)
            {
                hasValue = true;
                sqlText.Append($@"`{MBidFolderBase.GetColumnString(ColumnName.EBidFolder.BiddingRules)}` = @{MBidFolderBase.GetColumnString(ColumnName.EBidFolder.BiddingRules)},");
                parametersList.Add(new SQLiteParameter()
                {
                    ParameterName = MBidFolderBase.GetColumnString(ColumnName.EBidFolder.BiddingRules),
                    Value = model.BiddingRules
                });
            }
            if (model.IsPinyin)
            {
                hasValue = true;
                sqlText.Append($@"`{MBidFolderBase.GetColumnString(ColumnName.EBidFolder.Pinyin)}` = @{MBidFolderBase.GetColumnString(ColumnName.EBidFolder.Pinyin)},");
                parametersList.Add(new SQLiteParameter()
                {
                    ParameterName = MBidFolderBase.GetColumnString(ColumnName.EBidFolder.Pinyin),
                    Value = model.Pinyin
                });
            }
            if (model.IsCreateTime)
            {
                hasValue = true;
                sqlText.Append($@"`{MBidFolderBase.GetColumnString(ColumnName.EBidFolder.CreateTime)}` = @{MBidFolderBase.GetColumnString(ColumnName.EBidFolder.CreateTime)},");
                parametersList.Add(new SQLiteParameter()
                {
                    ParameterName = MBidFolderBase.GetColumnString(ColumnName.EBidFolder.CreateTime),
                    Value = model.CreateTime
                });
            }
            if (model.IsUpdateTime)
            {
                hasValue = true;
                sqlText.Append($@"`{MBidFolderBase.GetColumnString(ColumnName.EBidFolder.UpdateTime)}` = @{MBidFolderBase.GetColumnString(ColumnName.EBidFolder.UpdateTime)},");
                parametersList.Add(new SQLiteParameter()
                {
                    ParameterName = MBidFolderBase.GetColumnString(ColumnName.EBidFolder.UpdateTime),
                    Value = model.UpdateTime
                });
            }

            // Called with the comma that every SET clause ends with, so the clause list is closed
            // before the condition is added.
            sqlText.RemoveLast($@",");
            sqlText.Append($@" WHERE ");
            // The text built so far is dropped here; the returned command gets a resource text and
            // its Parameters are never assigned.
            if (false == hasValue)
            {
                var noneCommand = new ICommand();
                noneCommand.Connection = connection;
                noneCommand.SqlText = StringResource.GetText(10494);
                return noneCommand;
            }

            // A null list means update by identity: the row whose folder uuid equals the model's.
            if(null == wheres)
            {
                sqlText.Append(StringResource.GetText(10500));
                // Reads model.Folderuuid whatever IsFolderuuid says, so a caller passing null
                // wheres must have set the folder uuid on the model.
                sqlText.Append($@"`{MBidFolderBase.GetColumnString(ColumnName.EBidFolder.Folderuuid)}` = @{MBidFolderBase.GetColumnString(ColumnName.EBidFolder.Folderuuid)}");
                // If IsFolderuuid was also set, the list now holds a SET parameter and this WHERE
                // parameter for the same column.
                parametersList.Add(new SQLiteParameter()
                {
                    ParameterName = ColumnName.EBidFolder.Folderuuid.ToString(),
                    Value = model.Folderuuid
                });
            }
            else
            {
                // Passes the text and the parameter list by ref so GetWhere can append the
                // condition and its values to both.
                MySQLTools.GetWhere(wheres, ref sqlText, ref parametersList);
            }

            // The command is only assembled here; executing it on the connection is left to the
            // caller.
            var command = new ICommand();
            command.Connection = connection;
            command.SqlText = sqlText.ToString();
            // The SQLiteParameter array is stored as DbParameter[] through array covariance,
            // keeping the same parameter objects.
            command.Parameters = (DbParameter[])parametersList.ToArray();
            return command;
        }
    }
}
