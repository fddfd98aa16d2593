/*
 * Copies keyword bidding rules into a backup table and reads them back as detail records.
 * GetInsertCommandDetails builds an INSERT…SELECT that copies rule rows, each tagged with a backup
 * id and two timestamps. GetBackupRulesCommon builds a SELECT for rows whose backup id belongs to
 * a backup with that same id and both timestamps. GetTempDetail runs that SELECT through
 * GetDataReader and maps each row into an MKRulesBackupDetail. Both builders take the three values
 * from the model and append caller filters through MySQLTools.GetWhere. Neither executes anything;
 * each returns an ICommand bound to the given connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Pro.Bidding.Enum;
using Pro.BidShenma.BidManager.Enum;
using Pro.BidShenma.Model.BidData;
using Pro.BidSqlite;
using static Pro.Bidding.Enum.BidEnum;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Dal.BidData
{
    /// <summary>
    /// Data access for rule backups. RelationName, GetRelationGroupColumn and GetRelationGroupName
    /// are inherited from the base class: the first is the table the insert writes to, and the
    /// other two decide what the select reads.
    /// </summary>
    public class DKRulesBackup : DKRulesBackupBase
    {
        /// <summary>
        /// 返回插入命令
        /// <param name="connection">打开后的数据库连接</param>
        /// <param name="model">规则备份类</param>
        /// <param name="wheres">筛选条件(不需要添加 “WHERE”子句)</param>
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetInsertCommandDetails(
          DbConnection connection,
          MKRulesBackup model,
          List<SqlWhere> wheres)
        {
            // The statement has the form INSERT INTO target SELECT @id,@update,@create,t1.* FROM
            // rules AS t1. The target must therefore list the three backup columns first, then the
            // rule columns in the same order as the rules table; a different column count or order
            // makes the insert fail or put values in the wrong columns.
            MySqlString mySqlString = new MySqlString();
            mySqlString.Append("INSERT INTO " + this.RelationName + " ");
            mySqlString.Append("SELECT @" + MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.Backupuuid) + ",");
            mySqlString.Append("@" + MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.UpdateTime) + ",");
            mySqlString.Append("@" + MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.CreateTime) + ",");
            // t1.* copies every column of each selected rule row, so one backup row is written for
            // each rule row that passes the filters, and no row is written when none match.
            mySqlString.Append("t1.* FROM  " + MTabelName.EBKeywordRules.GetString() + " as t1 ");
            // Parameter names are the same column strings used after the @ in the placeholders
            // above, so a placeholder and its parameter stay matched as long as both come from
            // GetColumnString.
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            // Every copied row gets the same backup id and timestamps, so all rules saved in one
            // call form one backup identified by these three values, which GetBackupRulesCommon
            // later matches together.
            parameters.Add(new SQLiteParameter()
            {
                ParameterName = MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.Backupuuid),
                Value = (object)model.Backupuuid
            });
            parameters.Add(new SQLiteParameter()
            {
                ParameterName = MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.UpdateTime),
                Value = (object)model.UpdateTime
            });
            parameters.Add(new SQLiteParameter()
            {
                ParameterName = MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.CreateTime),
                Value = (object)model.CreateTime
            });
            parameters.Add(new SQLiteParameter()
            {
                ParameterName = "backupuuidID",
                Value = (object)string.Empty
            });
            // Filters are appended after the FROM clause, and any parameters they need go into the
            // same list, so the returned command carries both the backup values and the filter
            // values.
            MySQLTools.GetWhere(wheres, ref mySqlString, ref parameters);
            // Nothing runs here; the caller executes the returned command.
            return new ICommand()
            {
                Connection = connection,
                SqlText = mySqlString.ToString(),
                Parameters = parameters.ToArray()
            };
        }

        /// <summary>
        /// 返回查询命令
        /// <param name="connection">打开后的数据库连接</param>
        /// <param name="model">规则备份类</param>
        /// <param name="wheres">筛选条件(不需要添加 “WHERE”子句)</param>
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetBackupRulesCommon(
            DbConnection connection,
            MKRulesBackup model,
            List<SqlWhere> wheres)
        {
            MySqlString mySqlString = new MySqlString();
            // The inner query selects backup ids from the backup table where id, UpdateTime and
            // CreateTime all equal the model's values, and the outer query keeps rows whose id is
            // in that set. Example: for a model with id A and timestamps T1, T2, every row with id
            // A is returned only if a backup row with A, T1 and T2 exists; if either timestamp
            // differs, the result is empty.
            mySqlString.Append("SELECT " + this.GetRelationGroupColumn() + " FROM  " + this.GetRelationGroupName() + " WHERE ");
            mySqlString.Append(ColumnGroupName.EKRulesBackup.Backupuuid + "  in (SELECT " + ColumnGroupName.EKRulesBackup.Backupuuid + " FROM " + MKRulesBackupBase.EKRulesBackupName + " WHERE  " + ColumnGroupName.EKRulesBackup.Backupuuid + "= ");
            mySqlString.Append("@" + MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.Backupuuid) + "  and " + ColumnGroupName.EKRulesBackup.UpdateTime + "= ");
            mySqlString.Append("@" + MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.UpdateTime) + " and " + ColumnGroupName.EKRulesBackup.CreateTime + "= ");
            mySqlString.Append("@" + MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.CreateTime) + ")");
            // These three parameters bind the placeholders inside the subquery; no other field of
            // the model takes part in the query.
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            parameters.Add(new SQLiteParameter()
            {
                ParameterName = MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.Backupuuid),
                Value = (object)model.Backupuuid
            });
            parameters.Add(new SQLiteParameter()
            {
                ParameterName = MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.UpdateTime),
                Value = (object)model.UpdateTime
            });
            parameters.Add(new SQLiteParameter()
            {
                ParameterName = MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.CreateTime),
                Value = (object)model.CreateTime
            });
            // Caller filters come after the subquery's closing parenthesis, so they act on the
            // outer select, following the WHERE already written.
            MySQLTools.GetWhere(wheres, ref mySqlString, ref parameters);
            return new ICommand()
            {
                Connection = connection,
                SqlText = mySqlString.ToString(),
                Parameters = parameters.ToArray()
            };
        }

        /// <summary>
        /// Builds the select with GetBackupRulesCommon, then turns each result row into a new
        /// MKRulesBackupDetail and returns them in reader order; when no rows match, the result is
        /// an empty list, not null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<MKRulesBackupDetail> GetTempDetail(
          DbConnection connection,
          MKRulesBackup model,
          List<SqlWhere> wheres)
        {
            ICommand selectCommand = this.GetBackupRulesCommon(connection, model, wheres);
            List<MKRulesBackupDetail> list = new List<MKRulesBackupDetail>();
            // The list is filled inside the callback that GetDataReader receives with the reader,
            // and it is returned after that call.
            this.GetDataReader(connection, selectCommand, (DBDataReaderCallBack)(reader =>
            {
                while (reader.Read())
                {
                    MKRulesBackupDetail backupDetail = new MKRulesBackupDetail();
                    // Every column follows one pattern: read it by name, skip DBNull so the field
                    // keeps its default, otherwise unbox and pass to the setter. Each name must be
                    // in the select list, and each unboxing cast needs exactly that stored type:
                    // (long) needs a boxed long, (int) a boxed int and (double) a boxed double. An
                    // integer returned as Int64 therefore throws InvalidCastException at (int).
                    object obj = null;
                    // Backupuuid, CreateTime and UpdateTime are looked up by literal names; the
                    // other columns use names from GetColumnString on the keyword and rule models.
                    obj = reader["Backupuuid"];
                    if (obj != DBNull.Value)
                    {
                        backupDetail.SetBackupuuid((string)obj);
                    }
                    // KeywordID uses the rule model's column name, while keyword text, account,
                    // plan and group use the keyword model's names, so the select list must
                    // contain both sets.
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.KeyWordID)];
                    if (obj != DBNull.Value)
                    {
                        backupDetail.SetKeywordID((long)obj);
                    }
                    obj = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Keyword)];
                    if (obj != DBNull.Value)
                    {
                        backupDetail.SetKeyword((string)obj);
                    }
                    obj = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.AccountID)];
                    if (obj != DBNull.Value)
                    {
                        backupDetail.SetAccountID((long)obj);
                    }
                    obj = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.AccountName)];
                    if (obj != DBNull.Value)
                    {
                        backupDetail.SetAccountName((string)obj);
                    }
                    obj = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PlanID)];
                    if (obj != DBNull.Value)
                    {
                        backupDetail.SetPlanID((long)obj);
                    }
                    obj = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PlanName)];
                    if (obj != DBNull.Value)
                    {
                        backupDetail.SetPlanName((string)obj);
                    }
                    obj = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.GroupID)];
                    if (obj != DBNull.Value)
                    {
                        backupDetail.SetGroupID((long)obj);
                    }
                    obj = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.GroupName)];
                    if (obj != DBNull.Value)
                    {
                        backupDetail.SetGroupName((string)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Device)];
                    if (obj != DBNull.Value)
                    {
                        // Enum casts from object are unboxing casts, so they succeed only when the
                        // boxed value has the enum's underlying type or is that enum; otherwise
                        // they throw InvalidCastException.
                        backupDetail.SetDevice((EDeviceType)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.ReplaceKeyword)];
                    if (obj != DBNull.Value)
                    {
                        backupDetail.SetReplaceKeyword((string)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.BiddingPause)];
                    if (obj != DBNull.Value)
                    {
                        backupDetail.SetBiddingPause((EBiddingPause)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.AdRankBegin)];
                    if (obj != DBNull.Value)
                    {
                        backupDetail.SetAdRankBegin((int)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.AdRankEnd)];
                    if (obj != DBNull.Value)
                    {
                        backupDetail.SetAdRankEnd((int)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.RankType)];
                    if (obj != DBNull.Value)
                    {
                        backupDetail.SetRankType((int)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.MaxBid)];
                    if (obj != DBNull.Value)
                    {
                        backupDetail.SetMaxBid((double)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.MaxBidType)];
                    if (obj != DBNull.Value)
                    {
                        backupDetail.SetMaxBidType((EFixedBidType)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.IsEnableEstimate)];
                    if (obj != DBNull.Value)
                    {
                        backupDetail.SetIsEnableEstimate((int)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.RegionType)];
                    if (obj != DBNull.Value)
                    {
                        backupDetail.SetRegionType((ERegionType)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Region)];
                    if (obj != DBNull.Value)
                    {
                        backupDetail.SetRegion((int)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.DefaultRegion)];
                    if (obj != DBNull.Value)
                    {
                        backupDetail.SetDefaultRegion((int)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.MinBid)];
                    if (obj != DBNull.Value)
                    {
                        backupDetail.SetMinBid((double)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Ways)];
                    if (obj != DBNull.Value)
                    {
                        backupDetail.SetWays((EBiddingWays)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.StartDate)];
                    if (obj != DBNull.Value)
                    {
                        // StartDate and EndDate need a stored DateTime, unlike CreateTime and
                        // UpdateTime below, which go through Convert.ToDateTime and also accept a
                        // string or another convertible value.
                        backupDetail.SetStartDate((DateTime)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.EndDate)];
                    if (obj != DBNull.Value)
                    {
                        backupDetail.SetEndDate((DateTime)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.ScheduleInterval)];
                    if (obj != DBNull.Value)
                    {
                        backupDetail.SetScheduleInterval((int)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.OptHours)];
                    if (obj != DBNull.Value)
                    {
                        backupDetail.SetOptHours((string)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Priority)];
                    if (obj != DBNull.Value)
                    {
                        backupDetail.SetPriority((EPriority)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Strategy)];
                    if (obj != DBNull.Value)
                    {
                        backupDetail.SetStrategy((EBiddingRulesStrategy)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.RestorePrice)];
                    if (obj != DBNull.Value)
                    {
                        backupDetail.SetRestorePrice((double)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.VirtualHeight)];
                    if (obj != DBNull.Value)
                    {
                        backupDetail.SetVirtualHeight((double)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Type)];
                    if (obj != DBNull.Value)
                    {
                        backupDetail.SetType((EBiddingRulesType)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.OutOfTimeInterval)];
                    if (obj != DBNull.Value)
                    {
                        backupDetail.SetOutOfTimeInterval((EOutOfTimeInterval)obj);
                    }
                    // Convert.ToDateTime parses a string with the current culture, so a text
                    // timestamp in a format that culture does not accept throws FormatException.
                    obj = reader["CreateTime"];
                    if (obj != DBNull.Value)
                    {
                        backupDetail.SetCreateTime(Convert.ToDateTime(obj));
                    }
                    obj = reader["UpdateTime"];
                    if (obj != DBNull.Value)
                    {
                        backupDetail.SetUpdateTime(Convert.ToDateTime(obj));
                    }
                    // Each row's detail is added whether or not any field was set, so a row of all
                    // nulls still yields an entry with default values.
                    list.Add(backupDetail);
                }
            }));
            return list;
        }
    }
}
