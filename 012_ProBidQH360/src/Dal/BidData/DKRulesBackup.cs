/*
 * Builds the SQLite commands for keyword-rule backups and turns the keywords' current rules into
 * backup detail records. GetInsertCommandDetails writes a backup row and GetBackupRulesCommon
 * stamps rows matched by creation time with a backup id and update time. GetTempRulesCommon
 * selects rule rows joined to their keywords, each labelled with the backup id, and GetTempDetail
 * runs that select through the base class's GetDataReader and maps each row field by field. Every
 * builder works the same way: it writes SQL into a MySqlString, collects named SQLiteParameters,
 * passes both by reference to MySQLTools.GetWhere, then packs connection, text and parameters into
 * an ICommand. The builders only return commands; nothing here runs the insert or update.
 */
using ColumnName = Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidQH360.BidManager.Enum;
using Pro.BidQH360.Model.BidData;
using Pro.BidSqlite;
using Pro.Bidding.Enum;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;

namespace Pro.BidQH360.Dal.BidData
{
    /// <summary>
    /// Builds the commands that record a keyword-rule backup and reads the keywords' current rules
    /// into detail records of a backup.
    /// </summary>
    public class DKRulesBackup : DKRulesBackupBase
    {
        /// <summary>
        /// Returns a REPLACE command for one backup row built from model's Backupuuid, UpdateTime
        /// and CreateTime, with Ext1 always stored as an empty string.
        /// </summary>
        public virtual ICommand GetInsertCommandDetails(DbConnection connection, MKRulesBackup model, List<SqlWhere> wheres)
        {
            MySqlString mySqlString = new MySqlString();
            // With REPLACE, SQLite deletes a row that clashes on a unique or primary key and
            // inserts the new one, so writing the same key twice leaves one row instead of raising
            // an error.
            mySqlString.Append("REPLACE INTO ");
            mySqlString.Append(base.TableName + " ");
            // The column list and the VALUES list are built in the same order (Backupuuid,
            // UpdateTime, CreateTime, Ext1), and each must stay aligned with the other when a
            // column is added.
            mySqlString.Append("(" + MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.Backupuuid) + ", ");
            mySqlString.Append(MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.UpdateTime) + ", ");
            mySqlString.Append(MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.CreateTime) + ", ");
            mySqlString.Append(MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.Ext1) + " ");
            mySqlString.Append(") ");
            mySqlString.Append("VALUES ");
            mySqlString.Append("(@" + MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.Backupuuid) + ", ");
            mySqlString.Append("@" + MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.UpdateTime) + ", ");
            mySqlString.Append("@" + MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.CreateTime) + ", ");
            mySqlString.Append("@" + MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.Ext1) + ") ");
            // Each parameter's name is the column name returned by GetColumnString, matching the
            // placeholder that follows the @ in the SQL text; a renamed column changes both
            // together.
            List<SQLiteParameter> list = new List<SQLiteParameter>();
            list.Add(new SQLiteParameter
            {
                ParameterName = MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.Backupuuid),
                Value = model.Backupuuid
            });
            list.Add(new SQLiteParameter
            {
                ParameterName = MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.UpdateTime),
                Value = model.UpdateTime
            });
            list.Add(new SQLiteParameter
            {
                ParameterName = MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.CreateTime),
                Value = model.CreateTime
            });
            // Ext1 ignores the model and is always bound to an empty string.
            list.Add(new SQLiteParameter
            {
                ParameterName = MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.Ext1),
                Value = string.Empty
            });
            // GetWhere takes the text and the list by reference, so it can add to both; it has to
            // run before ToString and ToArray below, which take the final text and parameters.
            MySQLTools.GetWhere(wheres, ref mySqlString, ref list);
            ICommand iCommand = new ICommand();
            iCommand.Connection = connection;
            iCommand.SqlText = mySqlString.ToString();
            iCommand.Parameters = list.ToArray();
            return iCommand;
        }

        /// <summary>
        /// Returns an UPDATE that writes model's Backupuuid and UpdateTime into every row whose
        /// CreateTime equals model.CreateTime; if no row has that exact time, nothing changes.
        /// </summary>
        public virtual ICommand GetBackupRulesCommon(DbConnection connection, MKRulesBackup model, List<SqlWhere> wheres)
        {
            MySqlString mySqlString = new MySqlString();
            mySqlString.Append("UPDATE ");
            mySqlString.Append($"{base.TableName}");
            mySqlString.Append(" SET ");
            mySqlString.Append($"{MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.Backupuuid)} = @{MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.Backupuuid)}, ");
            mySqlString.Append($"{MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.UpdateTime)} = @{MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.UpdateTime)}");
            // CreateTime acts as the match key here and is never written, so the rows it selects
            // keep their creation time.
            mySqlString.Append($" WHERE {MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.CreateTime)} = @{MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.CreateTime)}");
            List<SQLiteParameter> list = new List<SQLiteParameter>();
            list.Add(new SQLiteParameter
            {
                ParameterName = MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.Backupuuid),
                Value = model.Backupuuid
            });
            list.Add(new SQLiteParameter
            {
                ParameterName = MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.UpdateTime),
                Value = model.UpdateTime
            });
            // This parameter feeds only the WHERE clause above, not the SET list.
            list.Add(new SQLiteParameter
            {
                ParameterName = MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.CreateTime),
                Value = model.CreateTime
            });
            // Any extra conditions from wheres go through GetWhere after the built-in WHERE on
            // CreateTime.
            MySQLTools.GetWhere(wheres, ref mySqlString, ref list);
            ICommand iCommand = new ICommand();
            iCommand.Connection = connection;
            iCommand.SqlText = mySqlString.ToString();
            iCommand.Parameters = list.ToArray();
            return iCommand;
        }

        /// <summary>
        /// Builds a SELECT of the keywords' current rules, each with its keyword's names and the
        /// model's Backupuuid, so they read as detail rows of that backup. The conditions in wheres
        /// apply to the rule rows (r).
        /// </summary>
        public virtual ICommand GetTempRulesCommon(DbConnection connection, MKRulesBackup model, List<SqlWhere> wheres)
        {
            MySqlString mySqlString = new MySqlString();
            // The backup id is selected as a bound constant, so every returned row carries the
            // same Backupuuid even though the rules table has no such value; the parameter is
            // added below.
            mySqlString.Append($"SELECT @{MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.Backupuuid)} AS {MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.Backupuuid)}, r.*, ");
            mySqlString.Append("k.Keyword, k.AccountID, k.AccountName, k.PlanID, k.PlanName, k.GroupID, k.GroupName ");
            // The LEFT JOIN keeps a rule whose KeyWordID has no BidKeyword row, with the k columns
            // NULL; if BidKeyword held several rows with one KeywordID, the rule would appear once
            // per match.
            mySqlString.Append($"FROM {MBidKeywordRulesBase.TableName} AS r LEFT JOIN BidKeyword AS k ON k.KeywordID = r.KeyWordID");
            List<SQLiteParameter> list = new List<SQLiteParameter>();
            list.Add(new SQLiteParameter
            {
                ParameterName = MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.Backupuuid),
                Value = model.Backupuuid
            });
            // The "r" argument is the alias given to the rules table in the FROM clause and must
            // stay in step with it.
            MySQLTools.GetWhere("r", wheres, ref mySqlString, ref list);
            ICommand iCommand = new ICommand();
            iCommand.Connection = connection;
            iCommand.SqlText = mySqlString.ToString();
            iCommand.Parameters = list.ToArray();
            return iCommand;
        }

        /// <summary>
        /// Runs the command from GetTempRulesCommon and maps each returned row to a
        /// MKRulesBackupDetail. Returns an empty list when no rows come back.
        /// </summary>
        public List<MKRulesBackupDetail> GetTempDetail(DbConnection connection, MKRulesBackup model, List<SqlWhere> wheres)
        {
            // The command is built on the same connection that is handed to GetDataReader below.
            ICommand commonCommand = GetTempRulesCommon(connection, model, wheres);
            List<MKRulesBackupDetail> list = new List<MKRulesBackupDetail>();
            // The callback walks the whole result set, creating one detail per row.
            GetDataReader(connection, commonCommand, delegate (DbDataReader reader)
            {
                while (reader.Read())
                {
                    MKRulesBackupDetail mKRulesBackupDetail = new MKRulesBackupDetail();
                    // Every column below is read by name and set only when it is not DBNull, so a
                    // NULL leaves that property at whatever the new detail starts with; each name
                    // must exist in the result, since a missing column makes the reader's indexer
                    // throw.
                    object obj = null;
                    // This literal must match the alias given to the selected backup id in
                    // GetTempRulesCommon.
                    obj = reader["Backupuuid"];
                    if (obj != DBNull.Value)
                    {
                        mKRulesBackupDetail.SetBackupuuid((string)obj);
                    }
                    // KeyWordID comes from the rule row, so it is set even when the join finds no
                    // keyword.
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.KeyWordID)];
                    if (obj != DBNull.Value)
                    {
                        // A direct cast from object unboxes, so the reader must hand back exactly
                        // a boxed long here; any other boxed type throws InvalidCastException, and
                        // the same holds for every plain (int), (double), (string) and (DateTime)
                        // cast below.
                        mKRulesBackupDetail.SetKeywordID((long)obj);
                    }
                    // On a rule with no matching keyword this and the other k columns are NULL and
                    // are skipped.
                    obj = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Keyword)];
                    if (obj != DBNull.Value)
                    {
                        mKRulesBackupDetail.SetKeyword((string)obj);
                    }
                    obj = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.AccountID)];
                    if (obj != DBNull.Value)
                    {
                        mKRulesBackupDetail.SetAccountID((long)obj);
                    }
                    obj = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.AccountName)];
                    if (obj != DBNull.Value)
                    {
                        mKRulesBackupDetail.SetAccountName((string)obj);
                    }
                    obj = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PlanID)];
                    if (obj != DBNull.Value)
                    {
                        mKRulesBackupDetail.SetPlanID((long)obj);
                    }
                    obj = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PlanName)];
                    if (obj != DBNull.Value)
                    {
                        mKRulesBackupDetail.SetPlanName((string)obj);
                    }
                    obj = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.GroupID)];
                    if (obj != DBNull.Value)
                    {
                        mKRulesBackupDetail.SetGroupID((long)obj);
                    }
                    obj = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.GroupName)];
                    if (obj != DBNull.Value)
                    {
                        mKRulesBackupDetail.SetGroupName((string)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Device)];
                    if (obj != DBNull.Value)
                    {
                        // The enum casts unbox the stored number directly, which works only when
                        // the boxed value has the enum's underlying type.
                        mKRulesBackupDetail.SetDevice((BidEnum.EDeviceType)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.ReplaceKeyword)];
                    if (obj != DBNull.Value)
                    {
                        mKRulesBackupDetail.SetReplaceKeyword((string)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.BiddingPause)];
                    if (obj != DBNull.Value)
                    {
                        mKRulesBackupDetail.SetBiddingPause((BidEnum.EBiddingPause)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.AdRankBegin)];
                    if (obj != DBNull.Value)
                    {
                        // AdRankBegin, AdRankEnd and RankType are each unboxed as int.
                        mKRulesBackupDetail.SetAdRankBegin((int)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.AdRankEnd)];
                    if (obj != DBNull.Value)
                    {
                        mKRulesBackupDetail.SetAdRankEnd((int)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.RankType)];
                    if (obj != DBNull.Value)
                    {
                        mKRulesBackupDetail.SetRankType((int)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.MaxBid)];
                    if (obj != DBNull.Value)
                    {
                        // MaxBid, MinBid, RestorePrice and VirtualHeight are unboxed as double, so
                        // an integer-typed value would not pass this cast.
                        mKRulesBackupDetail.SetMaxBid((double)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.MaxBidType)];
                    if (obj != DBNull.Value)
                    {
                        mKRulesBackupDetail.SetMaxBidType((BidEnum.EFixedBidType)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.IsEnableEstimate)];
                    if (obj != DBNull.Value)
                    {
                        mKRulesBackupDetail.SetIsEnableEstimate((int)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.RegionType)];
                    if (obj != DBNull.Value)
                    {
                        mKRulesBackupDetail.SetRegionType((BidEnum.ERegionType)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Region)];
                    if (obj != DBNull.Value)
                    {
                        mKRulesBackupDetail.SetRegion((int)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.DefaultRegion)];
                    if (obj != DBNull.Value)
                    {
                        mKRulesBackupDetail.SetDefaultRegion((int)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.MinBid)];
                    if (obj != DBNull.Value)
                    {
                        mKRulesBackupDetail.SetMinBid((double)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Ways)];
                    if (obj != DBNull.Value)
                    {
                        mKRulesBackupDetail.SetWays((BidEnum.EBiddingWays)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.StartDate)];
                    if (obj != DBNull.Value)
                    {
                        // StartDate and EndDate need a boxed DateTime; unlike CreateTime and
                        // UpdateTime further down, they are not passed through Convert.
                        mKRulesBackupDetail.SetStartDate((DateTime)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.EndDate)];
                    if (obj != DBNull.Value)
                    {
                        mKRulesBackupDetail.SetEndDate((DateTime)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.ScheduleInterval)];
                    if (obj != DBNull.Value)
                    {
                        mKRulesBackupDetail.SetScheduleInterval((int)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.OptHours)];
                    if (obj != DBNull.Value)
                    {
                        // OptHours is copied as the stored string without being parsed.
                        mKRulesBackupDetail.SetOptHours((string)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Priority)];
                    if (obj != DBNull.Value)
                    {
                        mKRulesBackupDetail.SetPriority((BidEnum.EPriority)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Strategy)];
                    if (obj != DBNull.Value)
                    {
                        mKRulesBackupDetail.SetStrategy((BidEnum.EBiddingRulesStrategy)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.RestorePrice)];
                    if (obj != DBNull.Value)
                    {
                        mKRulesBackupDetail.SetRestorePrice((double)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.VirtualHeight)];
                    if (obj != DBNull.Value)
                    {
                        mKRulesBackupDetail.SetVirtualHeight((double)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Type)];
                    if (obj != DBNull.Value)
                    {
                        mKRulesBackupDetail.SetType((BidEnum.EBiddingRulesType)obj);
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.OutOfTimeInterval)];
                    if (obj != DBNull.Value)
                    {
                        // OutOfTimeInterval is a different enum type from the BidEnum casts around
                        // it.
                        mKRulesBackupDetail.SetOutOfTimeInterval((EOutOfTimeInterval)obj);
                    }
                    // CreateTime and UpdateTime come from r.*, so they are the rule's own times,
                    // not the backup's; Convert.ToDateTime also accepts a string it can parse, not
                    // just a DateTime.
                    obj = reader["CreateTime"];
                    if (obj != DBNull.Value)
                    {
                        mKRulesBackupDetail.SetCreateTime(Convert.ToDateTime(obj));
                    }
                    obj = reader["UpdateTime"];
                    if (obj != DBNull.Value)
                    {
                        mKRulesBackupDetail.SetUpdateTime(Convert.ToDateTime(obj));
                    }
                    obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.MinBidType)];
                    if (obj != DBNull.Value)
                    {
                        // Convert.ToInt32 accepts any numeric box, so a stored value read as long
                        // 2 becomes int 2 and then the EFixedBidType member with number 2, where a
                        // direct cast as used for MaxBidType would throw.
                        mKRulesBackupDetail.SetMinBidType((BidEnum.EFixedBidType)Convert.ToInt32(obj));
                    }
                    // The detail is added even when every column was NULL.
                    list.Add(mKRulesBackupDetail);
                }
            });
            return list;
        }
    }
}
