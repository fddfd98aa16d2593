/*
 * Reads plan rows from the SQLite Plan table and writes new ones, joining the Group table when it
 * needs per-plan counts. Each query method builds its SQL text and wraps it in an ICommand with
 * the caller's DbConnection. It then passes the command to GetSQLiteDataReader with a callback
 * that reads the rows into models or into a single count. The insert method only builds its
 * ICommand and returns it without running it. Apart from the plain total, each counting method
 * uses the same WHERE filter as one or two list methods, so a change to one filter must be copied
 * to its partners.
 */
using ColumnName = Pro.GallaLor.DalModel.Baidu.ColumnName;
using Pro.GallaLor.DalModel.Baidu;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Text;
using System.Data.Common;
using System.Data.SQLite;
using Pro.GallaLor.MyEnum;
using Pro.GallaLor.Common;
using Pro.GallaLor.Model;
using Pro.BidSqlite;

namespace Pro.GallaLor.Dal
{
    /// <summary>
    /// Data access for the Plan table through Interface.IPlan. GetSQLiteDataReader is not declared
    /// in this class, so it comes from the DParentInterface base, and every query method relies on
    /// it to run the command and pass the reader to the callback.
    /// </summary>
    public class DPlan : DParentInterface, Interface.IPlan
    {
        /// <summary>
        ///  栏目拼接
        /// </summary>
        /// <param name="columns"></param>
        /// <param name="sb"></param>
        private void getColumnsStr(ColumnName.EPlan[] columns, MySqlString sb)
        {
            // A null or empty column array selects every column, so a caller can pass nothing to
            // mean all columns.
            if (columns == null || columns.Length == 0)
            {
                sb.Append("*");
                return;
            }
            foreach (var item in columns)
            {
                // Every name gets a trailing comma, including the last one. For example, {PlanID,
                // PlanName} builds "PlanID,PlanName," before the next step.
                sb.Append(item.ToString() + ",");
            }
            // RemoveLast(",") is called to handle the comma left after the last name; without it
            // the column list would end in a comma.
            sb.RemoveLast(",");
        }

        /// <summary>
        /// Builds an INSERT for one MPlan but does not run it; execution is left to whatever
        /// receives the returned ICommand.
        /// </summary>
        public ICommand GetInsertCommand(DbConnection connection, MPlan model)
        {
            //insert
            string sqlInsert = string.Empty;
            List<SQLiteParameter> param = new List<SQLiteParameter>();
            // The column list and the @ placeholder list are both built from ColumnName.EPlan
            // names, 26 of each, in the same order. A new column needs an entry in the column
            // list, a placeholder at the same position and a parameter below.
            sqlInsert = "INSERT INTO [Plan] ("
                       + ColumnName.EPlan.Planuuid.ToString() + ","
                       + ColumnName.EPlan.Accountuuid.ToString() + ","
                       + ColumnName.EPlan.AccountID.ToString() + ","
                       + ColumnName.EPlan.PlanID.ToString() + ","
                       + ColumnName.EPlan.PlanName.ToString() + ","
                       + ColumnName.EPlan.Budget.ToString() + ","
                       + ColumnName.EPlan.RegionTarget.ToString() + ","
                       + ColumnName.EPlan.ExcludeIp.ToString() + ","
                       + ColumnName.EPlan.NegativeWords.ToString() + ","
                       + ColumnName.EPlan.ExactNegativeWords.ToString() + ","
                       + ColumnName.EPlan.Schedule.ToString() + ","
                       + ColumnName.EPlan.BudgetOfflineTime.ToString() + ","
                       + ColumnName.EPlan.ShowProb.ToString() + ","
                       + ColumnName.EPlan.Device.ToString() + ","
                       + ColumnName.EPlan.PriceRatio.ToString() + ","
                       + ColumnName.EPlan.Pause.ToString() + ","
                       + ColumnName.EPlan.Status.ToString() + ","
                       + ColumnName.EPlan.IsDynamicCreative.ToString() + ","
                       + ColumnName.EPlan.DynCreativeExclusion.ToString() + ","
                       + ColumnName.EPlan.PlanType.ToString() + ","
                       + ColumnName.EPlan.IsDynamicTagSublink.ToString() + ","
                       + ColumnName.EPlan.IsDynamicTitle.ToString() + ","
                       + ColumnName.EPlan.IsDynamicHotRedirect.ToString() + ","
                       + ColumnName.EPlan.RmktStatus.ToString() + ","
                       + ColumnName.EPlan.RmktPriceRatio.ToString() + ","
                       + ColumnName.EPlan.CreateDate.ToString()
                       + ") VALUES ("
                       + "@" + ColumnName.EPlan.Planuuid.ToString() + ","
                       + "@" + ColumnName.EPlan.Accountuuid.ToString() + ","
                       + "@" + ColumnName.EPlan.AccountID.ToString() + ","
                       + "@" + ColumnName.EPlan.PlanID.ToString() + ","
                       + "@" + ColumnName.EPlan.PlanName.ToString() + ","
                       + "@" + ColumnName.EPlan.Budget.ToString() + ","
                       + "@" + ColumnName.EPlan.RegionTarget.ToString() + ","
                       + "@" + ColumnName.EPlan.ExcludeIp.ToString() + ","
                       + "@" + ColumnName.EPlan.NegativeWords.ToString() + ","
                       + "@" + ColumnName.EPlan.ExactNegativeWords.ToString() + ","
                       + "@" + ColumnName.EPlan.Schedule.ToString() + ","
                       + "@" + ColumnName.EPlan.BudgetOfflineTime.ToString() + ","
                       + "@" + ColumnName.EPlan.ShowProb.ToString() + ","
                       + "@" + ColumnName.EPlan.Device.ToString() + ","
                       + "@" + ColumnName.EPlan.PriceRatio.ToString() + ","
                       + "@" + ColumnName.EPlan.Pause.ToString() + ","
                       + "@" + ColumnName.EPlan.Status.ToString() + ","
                       + "@" + ColumnName.EPlan.IsDynamicCreative.ToString() + ","
                       + "@" + ColumnName.EPlan.DynCreativeExclusion.ToString() + ","
                       + "@" + ColumnName.EPlan.PlanType.ToString() + ","
                       + "@" + ColumnName.EPlan.IsDynamicTagSublink.ToString() + ","
                       + "@" + ColumnName.EPlan.IsDynamicTitle.ToString() + ","
                       + "@" + ColumnName.EPlan.IsDynamicHotRedirect.ToString() + ","
                       + "@" + ColumnName.EPlan.RmktStatus.ToString() + ","
                       + "@" + ColumnName.EPlan.RmktPriceRatio.ToString() + ","
                       + "@" + ColumnName.EPlan.CreateDate.ToString()
                       + ")";
            // Each parameter is named with the bare enum name and takes the model value as it is,
            // with no conversion or null check.
            param.Add(new SQLiteParameter() { ParameterName = ColumnName.EPlan.Planuuid.ToString(), Value = model.Planuuid });
            param.Add(new SQLiteParameter() { ParameterName = ColumnName.EPlan.Accountuuid.ToString(), Value = model.Accountuuid });
            param.Add(new SQLiteParameter() { ParameterName = ColumnName.EPlan.AccountID.ToString(), Value = model.AccountID });
            param.Add(new SQLiteParameter() { ParameterName = ColumnName.EPlan.PlanID.ToString(), Value = model.PlanID });
            param.Add(new SQLiteParameter() { ParameterName = ColumnName.EPlan.PlanName.ToString(), Value = model.PlanName });
            param.Add(new SQLiteParameter() { ParameterName = ColumnName.EPlan.Budget.ToString(), Value = model.Budget });
            param.Add(new SQLiteParameter() { ParameterName = ColumnName.EPlan.RegionTarget.ToString(), Value = model.RegionTarget });
            param.Add(new SQLiteParameter() { ParameterName = ColumnName.EPlan.ExcludeIp.ToString(), Value = model.ExcludeIp });
            param.Add(new SQLiteParameter() { ParameterName = ColumnName.EPlan.ExactNegativeWords.ToString(), Value = model.ExactNegativeWords });
            param.Add(new SQLiteParameter() { ParameterName = ColumnName.EPlan.NegativeWords.ToString(), Value = model.NegativeWords });
            param.Add(new SQLiteParameter() { ParameterName = ColumnName.EPlan.Schedule.ToString(), Value = model.Schedule });
            param.Add(new SQLiteParameter() { ParameterName = ColumnName.EPlan.BudgetOfflineTime.ToString(), Value = model.BudgetOfflineTime });
            param.Add(new SQLiteParameter() { ParameterName = ColumnName.EPlan.ShowProb.ToString(), Value = model.ShowProb });
            param.Add(new SQLiteParameter() { ParameterName = ColumnName.EPlan.Device.ToString(), Value = model.Device });
            param.Add(new SQLiteParameter() { ParameterName = ColumnName.EPlan.PriceRatio.ToString(), Value = model.PriceRatio });
            param.Add(new SQLiteParameter() { ParameterName = ColumnName.EPlan.Pause.ToString(), Value = model.Pause });
            param.Add(new SQLiteParameter() { ParameterName = ColumnName.EPlan.Status.ToString(), Value = model.Status });
            param.Add(new SQLiteParameter() { ParameterName = ColumnName.EPlan.IsDynamicCreative.ToString(), Value = model.IsDynamicCreative });
            param.Add(new SQLiteParameter() { ParameterName = ColumnName.EPlan.DynCreativeExclusion.ToString(), Value = model.DynCreativeExclusion });
            param.Add(new SQLiteParameter() { ParameterName = ColumnName.EPlan.PlanType.ToString(), Value = model.PlanType });
            param.Add(new SQLiteParameter() { ParameterName = ColumnName.EPlan.IsDynamicTagSublink.ToString(), Value = model.IsDynamicTagSublink });
            param.Add(new SQLiteParameter() { ParameterName = ColumnName.EPlan.IsDynamicTitle.ToString(), Value = model.IsDynamicTitle });
            param.Add(new SQLiteParameter() { ParameterName = ColumnName.EPlan.IsDynamicHotRedirect.ToString(), Value = model.IsDynamicHotRedirect });
            param.Add(new SQLiteParameter() { ParameterName = ColumnName.EPlan.RmktStatus.ToString(), Value = model.RmktStatus });
            param.Add(new SQLiteParameter() { ParameterName = ColumnName.EPlan.RmktPriceRatio.ToString(), Value = model.RmktPriceRatio });
            param.Add(new SQLiteParameter() { ParameterName = ColumnName.EPlan.CreateDate.ToString(), Value = model.CreateDate });
            // The command only pairs the caller's connection with the SQL and the parameters; this
            // method does not open, execute or dispose anything.
            ICommand command = new ICommand()
            {
                Connection = connection,
                SqlText = sqlInsert,
                Parameters = param.ToArray(),
            };
            return command;
        }

        /// <summary>
        ///   获取暂无关键字推广计划列表
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<DataCount> GetEmptyCountList(DbConnection connection)
        {
            // Collects plans that have no rows in Group as DataCount items tagged DataType.Plan;
            // the code counts Group rows, not keywords.
            List<DataCount> listAccount = new List<DataCount>();
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> param = new List<SQLiteParameter>();
            sb.Append("SELECT ");
            sb.Append("[Plan].PlanID,");
            sb.Append("[Plan].PlanName,");
            // LEFT JOIN keeps plans that have no Group rows. For those plans GroupID is NULL, and
            // count(GroupID) skips NULLs, so the result is 0 rather than 1, which the filter below
            // relies on.
            sb.Append("count([Group].GroupID) as count");
            sb.Append(" FROM [Plan] ");
            sb.Append(" LEFT JOIN [Group] ");
            sb.Append(" ON [Plan].[PlanID] = [Group].[PlanID]");
            // Grouping by PlanID gives one row per plan, and the ascending order puts the
            // zero-count plans first.
            sb.Append(" group by  [Plan].[PlanID] ORDER BY count ASC");
            ICommand command = new ICommand()
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = param.ToArray(),
            };
            // There is no try/catch here, so an error from the query or from the typed getters
            // reaches the caller.
            GetSQLiteDataReader(command, (reader) =>
            {
                while (reader.Read())
                {
                    DataCount model = new DataCount();
                    // Columns are read by position (0 PlanID, 1 PlanName, 2 count), so the SELECT
                    // order above must stay as it is.
                    long PlanID = reader.GetInt64(0);
                    // A PlanID of 0 or less is not copied, and the model keeps its default value.
                    if (PlanID > 0)
                    {
                        model.PlanID = PlanID;
                    }
                    string PlanName = reader.GetString(1);
                    if (!string.IsNullOrEmpty(PlanName))
                    {
                        model.PlanName = PlanName;
                    }
                    // Example: plan 7 with three Group rows reads 3 and is skipped; plan 8 with no
                    // Group rows reads 0 and is added.
                    int GroupCount = reader.GetInt32(2);
                    model.GroupCount = GroupCount;
                    model.Type = DataType.Plan;
                    // The zero filter runs in C# after every plan has been read. GetListEmptyPlan
                    // applies the same filter in SQL instead.
                    if (model.GroupCount == 0)
                    {
                        listAccount.Add(model);
                    }

                }
            });

            return listAccount;
        }

        /// <summary>
        ///   获取总的推广计划数量 
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public int GetSumPlan(DbConnection connection)
        {
            // sum stays 0 if the reader yields no row, if the text does not parse, or if an
            // exception is caught. A result of 0 therefore cannot tell an empty table from a
            // failure.
            int sum = 0;
            try
            {
                MySqlString sb = new MySqlString();
                List<SQLiteParameter> param = new List<SQLiteParameter>();
                sb.Append("SELECT ");
                // count(PlanID) counts only the rows whose PlanID is not NULL.
                sb.Append("  count(PlanID) as count ");
                sb.Append(" FROM [Plan]");
                ICommand command = new ICommand()
               {
                   Connection = connection,
                   SqlText = sb.ToString(),
                   Parameters = param.ToArray(),
               };
                GetSQLiteDataReader(command, (reader) =>
                {
                    while (reader.Read())
                    {
                        // The aggregate comes back as one row. Its value is turned into text and
                        // parsed, and int.TryParse writes 0 to sum when parsing fails.
                        string count = (reader["count"].ToString());
                        int.TryParse(count, out sum);
                    }
                });
            }
            catch (Exception ex)
            {
                // The error is logged under the method name and swallowed, and the caller receives
                // 0.
                Log.MyLog.GallaLor.Print.Error("GetSumPlan", ex);
                sum = 0;
            }
            return sum;
        }

        /// <summary>
        ///   获取暂停推广推广计划数量 
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public int GetSumPausePlan(DbConnection connection)
        {
            int sum = 0;
            try
            {
                MySqlString sb = new MySqlString();
                List<SQLiteParameter> param = new List<SQLiteParameter>();
                sb.Append("SELECT ");
                sb.Append("  count(PlanID) as count");
                // This uses the same status set, 22 and 23, as GetListPausePlan; changing one
                // without the other makes the count disagree with the list.
                sb.Append(" FROM [Plan] where Status in (23,22) ");
                ICommand command = new ICommand()
                {
                    Connection = connection,
                    SqlText = sb.ToString(),
                    Parameters = param.ToArray(),
                };
                GetSQLiteDataReader(command, (reader) =>
                {
                    while (reader.Read())
                    {
                        string count = (reader["count"].ToString());
                        int.TryParse(count, out sum);
                    }
                });
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so a failed query looks like a count
                // of zero.
                Log.MyLog.GallaLor.Print.Error("GetSumPausePlan", ex);
                sum = 0;
            }
            return sum;
        }

        /// <summary>
        /// 获取预算不足的推广计划数量
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public int GetSumLessBudgetPlan(DbConnection connection)
        {
            int sum = 0;
            try
            {
                MySqlString sb = new MySqlString();
                List<SQLiteParameter> param = new List<SQLiteParameter>();
                sb.Append("SELECT ");
                sb.Append("  count(PlanID) as count");
                // Statuses 24 and 25 match the filter in GetListLessBudgetPlan, which gives the
                // two values separate labels.
                sb.Append(" FROM [Plan] where Status in (24,25) ");
                ICommand command = new ICommand()
                {
                    Connection = connection,
                    SqlText = sb.ToString(),
                    Parameters = param.ToArray(),
                };
                GetSQLiteDataReader(command, (reader) =>
                {
                    while (reader.Read())
                    {
                        string count = (reader["count"].ToString());
                        int.TryParse(count, out sum);
                    }
                });
            }
            catch (Exception ex)
            {
                Log.MyLog.GallaLor.Print.Error("GetSumLessBudgetPlan", ex);
                sum = 0;
            }
            return sum;
        }

        /// <summary>
        ///   获取统计离线推荐计划的数量 
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public int GetSumOfflinePlan(DbConnection connection)
        {
            int sum = 0;
            try
            {
                MySqlString sb = new MySqlString();
                List<SQLiteParameter> param = new List<SQLiteParameter>();
                sb.Append("SELECT ");
                sb.Append("  count(PlanID) as count ");
                // The value is compared as text to the literal '[]', so any other value counts,
                // including an empty string. A NULL BudgetOfflineTime makes the comparison NULL,
                // so that row is not counted. GetOfflinePlan and GetListOfflinePlan use the same
                // filter.
                sb.Append(" FROM [Plan] where BudgetOfflineTime <>'[]' ");
                ICommand command = new ICommand()
                {
                    Connection = connection,
                    SqlText = sb.ToString(),
                    Parameters = param.ToArray(),
                };
                GetSQLiteDataReader(command, (reader) =>
                {
                    while (reader.Read())
                    {
                        string count = (reader["count"].ToString());
                        int.TryParse(count, out sum);
                    }
                });
            }
            catch (Exception ex)
            {
                Log.MyLog.GallaLor.Print.Error("GetSumOfflinePlan", ex);
                sum = 0;
            }
            return sum;
        }


        /// <summary>
        /// 获取统计为空的数量
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public int GetSumEmptyPlan(DbConnection connection)
        {
            int sum = 0;
            try
            {
                MySqlString sb = new MySqlString();
                List<SQLiteParameter> param = new List<SQLiteParameter>();
                sb.Append("SELECT ");
                // count(1) counts the rows of the derived table t that pass the outer filter, that
                // is, the plans with no Group rows.
                sb.Append("  count(1) as count ");
                sb.Append(" FROM ");
                // The inner query uses the same LEFT JOIN and grouping as GetEmptyCountList. Its
                // ORDER BY has no effect on the count.
                sb.Append(" ( select [Plan].PlanID,[Plan].PlanName,count([Group].GroupID) as count from [Plan]  LEFT JOIN [Group] on  [Plan].PlanID = [Group].PlanID group by [Plan].PlanID ORDER BY count ASC ) as t  ");
                // SQLite accepts == as equality; t.count is the inner count(GroupID) alias.
                sb.Append("   where t.count==0");
                ICommand command = new ICommand()
                {
                    Connection = connection,
                    SqlText = sb.ToString(),
                    Parameters = param.ToArray(),
                };
                GetSQLiteDataReader(command, (reader) =>
                {
                    while (reader.Read())
                    {
                        string count = (reader["count"].ToString());
                        int.TryParse(count, out sum);
                    }
                });
            }
            catch (Exception ex)
            {
                Log.MyLog.GallaLor.Print.Error("GetSumEmptyPlan", ex);
                sum = 0;
            }
            return sum;
        }

        /// <summary>
        ///   获取离线推广计划列表 
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<MPlan> GetOfflinePlan(DbConnection connection)
        {
            List<MPlan> listAccount = new List<MPlan>();
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> param = new List<SQLiteParameter>();
            // Only three columns are selected, so the other MPlan properties keep their default
            // values.
            sb.Append("SELECT " + ColumnName.EPlan.PlanID.ToString() + ","
                    + ColumnName.EPlan.PlanName.ToString() + ","
                    + ColumnName.EPlan.BudgetOfflineTime.ToString() + "  ");
            sb.Append(" FROM [Plan]  where BudgetOfflineTime <>'[]' ");
            ICommand command = new ICommand();
            command.Connection = connection;
            command.SqlText = sb.ToString();
            command.Parameters = param.ToArray();
            // There is no try/catch here, so a failure in the query or in long.Parse reaches the
            // caller.
            GetSQLiteDataReader(command, (reader) =>
            {
                while (reader.Read())
                {
                    MPlan model = new MPlan();
                    // long.Parse throws when the text is not a number. A NULL PlanID arrives as
                    // DBNull, whose ToString is empty, so it throws too.
                    model.PlanID = long.Parse(reader[ColumnName.EPlan.PlanID.ToString()].ToString());
                    model.PlanName = reader[ColumnName.EPlan.PlanName.ToString()].ToString();                  
                    // BudgetOfflineTime is copied as its stored text and is not parsed here.
                    model.BudgetOfflineTime = reader[ColumnName.EPlan.BudgetOfflineTime.ToString()].ToString();
                    listAccount.Add(model);
                }
            });
            return listAccount;
        }


        /// <summary>
        /// 获取离线推广计划列表
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<MPlan> GetListOfflinePlan(DbConnection connection)
        {
            // planList is created outside the try, so if reading fails partway through, the catch
            // still returns the plans added before the error.
            List<MPlan> planList = new List<MPlan>(); ;
            try
            {
                List<SQLiteParameter> param = new List<SQLiteParameter>();
                // Uses the same offline filter as GetSumOfflinePlan and GetOfflinePlan, but
                // returns Planuuid instead of BudgetOfflineTime.
                string sqlWhere = "SELECT "
                     + ColumnName.EPlan.PlanName.ToString() + ","
                     + ColumnName.EPlan.PlanID.ToString() + ","
                     + ColumnName.EPlan.Planuuid.ToString() + "  "
                     + "FROM [Plan] where BudgetOfflineTime <>'[]'";
                ICommand command = new ICommand()
                {
                    Connection = connection,
                    SqlText = sqlWhere,
                    Parameters = param.ToArray(),
                };
                GetSQLiteDataReader(command, (reader) =>
                {
                    while (reader.Read())
                    {
                        MPlan model = new MPlan();
                        // MyConvert.ToLong parses the text of the PlanID column. The result is
                        // stored in PlanID.
                        model.PlanID = Pro.Common.MyConvert.ToLong(reader[ColumnName.EPlan.PlanID.ToString()].ToString());
                        model.PlanName = reader[ColumnName.EPlan.PlanName.ToString()].ToString();
                        model.Planuuid = reader[ColumnName.EPlan.Planuuid.ToString()].ToString();
                        planList.Add(model);
                    }
                });


            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, and the caller gets whatever plans were
                // read before it.
                Log.MyLog.GallaLor.Print.Error("GetSumOfflinePlan", ex);
            }
            return planList;
        }

        /// <summary>
        /// This is an explicit interface implementation, so it can be called only through an
        /// Interface.IPlan reference, not on a DPlan variable. It returns plans with status 22 or
        /// 23 as MStatusData, each with a display text.
        /// </summary>
        List<Model.MStatusData> Interface.IPlan.GetListPausePlan(DbConnection connection)
        {
            List<Model.MStatusData> dataList = new List<Model.MStatusData>(); ;
            try
            {
                List<SQLiteParameter> param = new List<SQLiteParameter>();
                // Ordering by Status puts all status-22 rows ahead of the status-23 rows.
                string sqlWhere = "SELECT "
                     + ColumnName.EPlan.PlanName.ToString() + ","
                     + ColumnName.EPlan.PlanID.ToString() + ","
                     + ColumnName.EPlan.Status.ToString() + "  "
                     + "FROM [Plan] where Status in (23,22)  Order by Status ";
                ICommand command = new ICommand()
                {
                    Connection = connection,
                    SqlText = sqlWhere,
                    Parameters = param.ToArray(),
                };
                GetSQLiteDataReader(command, (reader) =>
                {
                    while (reader.Read())
                    {
                        Model.MStatusData model = new Model.MStatusData();
                        model.PlanName = reader[ColumnName.EPlan.PlanName.ToString()].ToString();
                        model.PlanID = Pro.Common.MyConvert.ToLong(reader[ColumnName.EPlan.PlanID.ToString()].ToString());
                        model.Status = Pro.Common.MyConvert.ToInt(reader[ColumnName.EPlan.Status.ToString()].ToString());
                        // Only 22 is tested. Because the query admits only 22 and 23, the else
                        // branch handles 23. Status 22 is labelled as being in a paused time slot,
                        // and 23 as paused promotion.
                        if (model.Status == 22)
                        {
                            model.StatusStr = "处于暂停时段";
                        }
                        else
                        {
                            model.StatusStr = "暂停推广";
                        }
                        dataList.Add(model);
                    }
                });


            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so the caller may receive a partial or
                // empty list.
                Log.MyLog.GallaLor.Print.Error("GetListPausePlan", ex);
            }
            return dataList;
        }

        /// <summary>
        /// 预算不足的推广计划列表
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<Model.MStatusData> GetListLessBudgetPlan(DbConnection connection)
        {
            // Returns plans with status 24 or 25 as MStatusData, each with a display text;
            // dataList lives outside the try, so rows read before a failure are kept.
            List<Model.MStatusData> dataList = new List<Model.MStatusData>(); ;
            try
            {
                List<SQLiteParameter> param = new List<SQLiteParameter>();
                // Ordering by Status puts all status-24 rows before the status-25 rows.
                string sqlWhere = "SELECT "
                     + ColumnName.EPlan.PlanName.ToString() + ","
                     + ColumnName.EPlan.PlanID.ToString() + ","
                     + ColumnName.EPlan.Status.ToString() + "  "
                     + "FROM [Plan] where Status in (24,25) order by Status ";
                ICommand command = new ICommand()
                {
                    Connection = connection,
                    SqlText = sqlWhere,
                    Parameters = param.ToArray(),
                };
                GetSQLiteDataReader(command, (reader) =>
                {
                    while (reader.Read())
                    {
                        Model.MStatusData model = new Model.MStatusData();
                        model.PlanName = reader[ColumnName.EPlan.PlanName.ToString()].ToString();
                        model.PlanID = Pro.Common.MyConvert.ToLong(reader[ColumnName.EPlan.PlanID.ToString()].ToString());
                        model.Status = Pro.Common.MyConvert.ToInt(reader[ColumnName.EPlan.Status.ToString()].ToString());
                        // Only 24 is tested, so the else branch handles 25. Status 24 gets the
                        // text for an insufficient plan budget, and 25 the text for an
                        // insufficient account budget.
                        if (model.Status == 24)
                        {
                            model.StatusStr = "推广计划预算不足";
                        }
                        else
                        {
                            model.StatusStr = "账户预算不足";
                        }
                        dataList.Add(model);
                    }
                });


            }
            catch (Exception ex)
            {
                Log.MyLog.GallaLor.Print.Error("GetListLessBudgetPlan", ex);
            }
            return dataList;
        }

        /// <summary>
        /// 暂无关键字的推广计划列表
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<Model.MEmptyData> GetListEmptyPlan(DbConnection connection)
        {
            // The list is created before the try, so a failure partway through still returns the
            // rows already added.
            List<Model.MEmptyData> dataList = new List<Model.MEmptyData>(); ;
            try
            {
                List<SQLiteParameter> param = new List<SQLiteParameter>();
                MySqlString sqlWhere = new MySqlString();
                // Here the zero filter runs in SQL. select * returns PlanID, PlanName and count
                // from t, and the reader below looks up each of them by name.
                sqlWhere.Append(" select * from  ( select [Plan].PlanID,[Plan].PlanName,count([Group].GroupID) as count from [Plan]  LEFT JOIN [Group] on  [Plan].PlanID = [Group].PlanID   group by [Plan].PlanID   ORDER BY count ASC) as t where t.count = 0");
                ICommand command = new ICommand()
                {
                    Connection = connection,
                    SqlText = sqlWhere.ToString(),
                    Parameters = param.ToArray(),
                };
                GetSQLiteDataReader(command, (reader) =>
                {
                    while (reader.Read())
                    {
                        Model.MEmptyData model = new Model.MEmptyData();
                        model.PlanName = reader[ColumnName.EPlan.PlanName.ToString()].ToString();
                        model.PlanID = Pro.Common.MyConvert.ToLong(reader[ColumnName.EPlan.PlanID.ToString()].ToString());
                        // Because of the WHERE clause, GroupCount is 0 for every row returned.
                        model.GroupCount = Pro.Common.MyConvert.ToInt(reader["count"].ToString());
                        dataList.Add(model);
                    }
                });


            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, and the caller receives whatever was
                // collected.
                Log.MyLog.GallaLor.Print.Error("GetListEmptyPlan", ex);
            }
            return dataList;
        }
        
    }
}
