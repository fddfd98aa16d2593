using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidSqlite;
using Pro.BidSogou.DBFactory;
using Pro.Bidding.Enum;
using Pro.BidSogou.Enum;
using Pro.BidSogou.BidManager.Enum;
using MAccount = Pro.BidSogou.Model.BidData.MAccount;
using EAccount = Pro.BidSogou.Model.BidData.ColumnName.EAccount;

namespace Pro.BidSogou.Dal.BidData
{
    // 这些代码是机械性输出的 请不要修改
    /// <summary>
    /// 表：Account 数据访问基类。列名即 ColumnName 枚举的成员名，值一律以参数传入；每个方法先确认本库的搜狗表已建（SogouSchema）。
    /// </summary>
    public class DAccountBase : DBSqliteManager
    {
        /// <summary>
        /// 查询列：columns 为空时取全部列。
        /// </summary>
        protected void getColumnsStr(EAccount[] columns, MySqlString sb)
        {
            if (columns == null || columns.Length == 0)
                sb.Append(" * ");
            else
            {
                foreach (EAccount column in columns)
                    sb.Append(" [" + column + "] ,");
                sb.RemoveLast(" ,");
            }
        }

        /// <summary>
        /// 获取一个 Insert 的Command（全部列）
        /// </summary>
        public virtual ICommand GetInsertCommand(DbConnection connection, MAccount model)
        {
            SogouSchema.Ensure(connection);
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            string sqlText = "insert into [Account]([AccountID],[AccountName],[Balance],[TotalCost],[TotalPay],[WeeklyBudget],[Budget],[Regions],[ExcludeIps],[domains],[RegDomain],[UpdateTime],[CreateTime]) values (@AccountID,@AccountName,@Balance,@TotalCost,@TotalPay,@WeeklyBudget,@Budget,@Regions,@ExcludeIps,@domains,@RegDomain,@UpdateTime,@CreateTime)";
            paramList.Add(new SQLiteParameter() { ParameterName = "AccountID", Value = model.AccountID });
            paramList.Add(new SQLiteParameter() { ParameterName = "AccountName", Value = model.AccountName });
            paramList.Add(new SQLiteParameter() { ParameterName = "Balance", Value = model.Balance });
            paramList.Add(new SQLiteParameter() { ParameterName = "TotalCost", Value = model.TotalCost });
            paramList.Add(new SQLiteParameter() { ParameterName = "TotalPay", Value = model.TotalPay });
            paramList.Add(new SQLiteParameter() { ParameterName = "WeeklyBudget", Value = model.WeeklyBudget });
            paramList.Add(new SQLiteParameter() { ParameterName = "Budget", Value = model.Budget });
            paramList.Add(new SQLiteParameter() { ParameterName = "Regions", Value = model.Regions });
            paramList.Add(new SQLiteParameter() { ParameterName = "ExcludeIps", Value = model.ExcludeIps });
            paramList.Add(new SQLiteParameter() { ParameterName = "domains", Value = model.domains });
            paramList.Add(new SQLiteParameter() { ParameterName = "RegDomain", Value = model.RegDomain });
            paramList.Add(new SQLiteParameter() { ParameterName = "UpdateTime", Value = model.UpdateTime });
            paramList.Add(new SQLiteParameter() { ParameterName = "CreateTime", Value = model.CreateTime });
            return new ICommand() { Connection = connection, SqlText = sqlText, Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 获取一个 Update 的Command：只写 Is 标记为已赋值的列；wheres 为空时按 AccountID 更新本行。
        /// 没有要写的列时返回一条不改动任何行的 select。
        /// </summary>
        public virtual ICommand GetUpdateCommand(DbConnection connection, MAccount model, List<SqlWhere> wheres)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString(2048);
            bool hasData = false;
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append("update [Account] set ");
            if (model.IsAccountName)
            {
                hasData = true;
                sqlText.Append(" [AccountName] =@AccountName ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "AccountName", Value = model.AccountName });
            }
            if (model.IsBalance)
            {
                hasData = true;
                sqlText.Append(" [Balance] =@Balance ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Balance", Value = model.Balance });
            }
            if (model.IsTotalCost)
            {
                hasData = true;
                sqlText.Append(" [TotalCost] =@TotalCost ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "TotalCost", Value = model.TotalCost });
            }
            if (model.IsTotalPay)
            {
                hasData = true;
                sqlText.Append(" [TotalPay] =@TotalPay ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "TotalPay", Value = model.TotalPay });
            }
            if (model.IsWeeklyBudget)
            {
                hasData = true;
                sqlText.Append(" [WeeklyBudget] =@WeeklyBudget ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "WeeklyBudget", Value = model.WeeklyBudget });
            }
            if (model.IsBudget)
            {
                hasData = true;
                sqlText.Append(" [Budget] =@Budget ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Budget", Value = model.Budget });
            }
            if (model.IsRegions)
            {
                hasData = true;
                sqlText.Append(" [Regions] =@Regions ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Regions", Value = model.Regions });
            }
            if (model.IsExcludeIps)
            {
                hasData = true;
                sqlText.Append(" [ExcludeIps] =@ExcludeIps ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "ExcludeIps", Value = model.ExcludeIps });
            }
            if (model.Isdomains)
            {
                hasData = true;
                sqlText.Append(" [domains] =@domains ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "domains", Value = model.domains });
            }
            if (model.IsRegDomain)
            {
                hasData = true;
                sqlText.Append(" [RegDomain] =@RegDomain ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "RegDomain", Value = model.RegDomain });
            }
            if (model.IsUpdateTime)
            {
                hasData = true;
                sqlText.Append(" [UpdateTime] =@UpdateTime ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "UpdateTime", Value = model.UpdateTime });
            }
            if (model.IsCreateTime)
            {
                hasData = true;
                sqlText.Append(" [CreateTime] =@CreateTime ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "CreateTime", Value = model.CreateTime });
            }
            if (!hasData)
                return new ICommand() { Connection = connection, SqlText = "select '0'" };
            sqlText.RemoveLast(" ,");
            if (wheres == null)
            {
                sqlText.Append(" where [AccountID] =@key_AccountID");
                paramList.Add(new SQLiteParameter() { ParameterName = "key_AccountID", Value = model.AccountID });
            }
            else
                MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            return new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 获取一个 Delete 的Command；wheres 为空时删除全部行。
        /// </summary>
        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append("delete from [Account] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            return new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 查询并返回List；只读取所选的列，DBNull 的列保持新对象的初值。
        /// </summary>
        public List<MAccount> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EAccount[] columns)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append(" select ");
            getColumnsStr(columns, sqlText);
            sqlText.Append(" from [Account] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            HashSet<EAccount> selected = new HashSet<EAccount>();
            foreach (EAccount name in (columns == null || columns.Length == 0) ? (EAccount[])System.Enum.GetValues(typeof(EAccount)) : columns)
                selected.Add(name);
            List<MAccount> list = new List<MAccount>();
            GetDataReader(connection, new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() }, reader =>
            {
                while (reader.Read())
                {
                    MAccount model = new MAccount();
                    object obj = null;
                    if (selected.Contains(EAccount.AccountID))
                    {
                        obj = reader["AccountID"];
                        if (obj != DBNull.Value) model.SetAccountID(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EAccount.AccountName))
                    {
                        obj = reader["AccountName"];
                        if (obj != DBNull.Value) model.SetAccountName(Convert.ToString(obj));
                    }
                    if (selected.Contains(EAccount.Balance))
                    {
                        obj = reader["Balance"];
                        if (obj != DBNull.Value) model.SetBalance(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EAccount.TotalCost))
                    {
                        obj = reader["TotalCost"];
                        if (obj != DBNull.Value) model.SetTotalCost(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EAccount.TotalPay))
                    {
                        obj = reader["TotalPay"];
                        if (obj != DBNull.Value) model.SetTotalPay(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EAccount.WeeklyBudget))
                    {
                        obj = reader["WeeklyBudget"];
                        if (obj != DBNull.Value) model.SetWeeklyBudget(Convert.ToString(obj));
                    }
                    if (selected.Contains(EAccount.Budget))
                    {
                        obj = reader["Budget"];
                        if (obj != DBNull.Value) model.SetBudget(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EAccount.Regions))
                    {
                        obj = reader["Regions"];
                        if (obj != DBNull.Value) model.SetRegions(Convert.ToString(obj));
                    }
                    if (selected.Contains(EAccount.ExcludeIps))
                    {
                        obj = reader["ExcludeIps"];
                        if (obj != DBNull.Value) model.SetExcludeIps(Convert.ToString(obj));
                    }
                    if (selected.Contains(EAccount.domains))
                    {
                        obj = reader["domains"];
                        if (obj != DBNull.Value) model.Setdomains(Convert.ToString(obj));
                    }
                    if (selected.Contains(EAccount.RegDomain))
                    {
                        obj = reader["RegDomain"];
                        if (obj != DBNull.Value) model.SetRegDomain(Convert.ToString(obj));
                    }
                    if (selected.Contains(EAccount.UpdateTime))
                    {
                        obj = reader["UpdateTime"];
                        if (obj != DBNull.Value) model.SetUpdateTime(Convert.ToDateTime(obj));
                    }
                    if (selected.Contains(EAccount.CreateTime))
                    {
                        obj = reader["CreateTime"];
                        if (obj != DBNull.Value) model.SetCreateTime(Convert.ToDateTime(obj));
                    }
                    list.Add(model);
                }
            });
            return list;
        }

    }
}
