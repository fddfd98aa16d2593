/*
 * Business-layer access to the account table. Each static method turns a DBKey into a connection
 * through Setting.iBaiduAccount, asks that data-access object to build and run a select, insert,
 * update or delete command, and turns a failure into a logged error plus a fallback value: 0, an
 * empty list, an empty model or null. Rows come back either as data-layer lists or through reader
 * callbacks, where ReaderToModel maps each row to an MAccount. One static field holds the account
 * chosen by GetBindingDataIndex until BindingDataClear resets it. The list overloads of Insert and
 * Update write a whole batch inside one transaction under ManagerConnection.AcquireWrite and
 * report progress through an AsyncCallback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.GallaLor.Common;
using Pro.GallaLor.DalModel;
using System.Data.Common;
using System.Data;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;

namespace Pro.GallaLor.Bll
{
    /// <summary>
    /// Account信息的接口类
    /// </summary>
    public class BAccount
    {
        /// <summary>
        /// 当前账户
        /// </summary>
        static Pro.GallaLor.DalModel.Baidu.MAccount currentAccount = null;
        /// <summary>
        /// Process-wide static slot for the current account. GetBindingDataIndex fills it,
        /// BindingDataClear sets it to null, and this setter lets any caller replace it directly.
        /// All three share one backing field, so a value written by one is what the others read.
        /// </summary>
        public static Pro.GallaLor.DalModel.Baidu.MAccount CurrentAccount { get { return BAccount.currentAccount; } set { BAccount.currentAccount = value; } }

        #region BindingData
        /// <summary>
        /// 获取当前的账户
        /// </summary>
        /// <param name="key"></param>
        public static void GetBindingDataIndex(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts)
        {
            try
            {
                // The account is looked up by the AccountID column equal to key.Key, so the
                // DBKey's own key value is the account ID searched for.
                SqlWhere where1 = new SqlWhere();
                where1.ColumnName = Pro.GallaLor.DalModel.Baidu.ColumnName.EAccount.AccountID.ToString(); ;
                where1.Connection = ConnectionSign.And;
                where1.Search = SearchSign.Equal;
                where1.Value = key.Key;
                List<SqlWhere> whres = new List<SqlWhere>() { where1 };
                // GetList logs and returns an empty list on failure, so a failed query and a
                // missing account both end here without any assignment.
                List<Pro.GallaLor.DalModel.Baidu.MAccount> list = GetList(key, whres, null, null, null);
                // When no row matches, currentAccount keeps its previous value rather than being
                // cleared, so an earlier bound account stays current. When several rows match, the
                // first in the returned order is taken.
                if (list != null && list.Count > 0)
                {
                    currentAccount = list[0];
                }
            }
            catch (Exception ex)
            {
                // A null key fails at key.Key and is logged here, which also leaves currentAccount
                // unchanged.
                Pro.GallaLor.Log.MyLog.GallaLor.Print.Error("Begin GetBindingDataIndex", ex);
            }
        }

        /// <summary>
        /// 清除当前的账户
        /// </summary>
        public static void BindingDataClear()
        {
            try
            {
                currentAccount = null;
            }
            catch (Exception ex)
            {
                Pro.GallaLor.Log.MyLog.GallaLor.Print.Error("BindingDataClear", ex);
            }
        }
        #endregion

		#region Get
        /// <summary>
        /// 根据Account主键uuid获取Account
        /// </summary>
        /// <param name="key">数据库连接</param>
        /// <param name="uuid"></param>
        /// <returns></returns>
        public static Pro.GallaLor.DalModel.Baidu.MAccount GetModel(DBKey key, string uuid)
        {
            // The returned model starts with the requested uuid. If no row matches, the caller
            // still gets a non-null MAccount whose AccountUuid equals the argument and whose other
            // fields are defaults.
            Pro.GallaLor.DalModel.Baidu.MAccount model = new Pro.GallaLor.DalModel.Baidu.MAccount();
            model.AccountUuid = uuid;
            try
            {

                SqlWhere where = new SqlWhere();
                where.ColumnName = Pro.GallaLor.DalModel.Baidu.ColumnName.EAccount.AccountUuid.ToString();
                where.Connection = ConnectionSign.And;
                where.Search = SearchSign.Equal;
                where.Value = uuid;
                // The connection and the full select command come from iBaiduAccount with null
                // sort, group and limit, but the reader itself is run through iCustomDbOper.
                DbConnection connection = Pro.GallaLor.Bll.Setting.iBaiduAccount.GetDbConnection(key);
                ICommand command = Pro.GallaLor.Bll.Setting.iBaiduAccount.GetSelectFullCommand(connection,
                    new List<SqlWhere>() { where }, null, null, null);
                // iCustomDbOper hands the reader to this delegate. Each row read overwrites model,
                // so if several rows share the uuid, the last one read is returned.
                Pro.GallaLor.Bll.Setting.iCustomDbOper.GetDbDataReader(command, delegate(DbDataReader reader)
                {
                    if (reader != null)
                    {
                        while (reader.Read())
                        {
                            Pro.GallaLor.DalModel.Baidu.MAccount m = ReaderToModel(reader);
                            model = m;
                        }
                    }
                });
                return model;
            }
            catch (Exception ex)
            {
                Pro.GallaLor.Log.MyLog.GallaLor.Print.Error("Begin GetViewModel", ex);
                // On failure this returns the seeded model, or a row already read before the
                // exception. A caller therefore cannot tell an error from a missing account by the
                // result alone.
                return model;
            }
        }
        /// <summary>
        /// Same lookup as the uuid overload, but keyed on AccountID. The seed model carries the id,
        /// the full select filters on it, the last matching row wins, and any error returns the
        /// seed.
        /// </summary>
        public static Pro.GallaLor.DalModel.Baidu.MAccount GetModel(DBKey key, long id)
        {
            Pro.GallaLor.DalModel.Baidu.MAccount model = new Pro.GallaLor.DalModel.Baidu.MAccount();
            model.AccountID = id;
            try
            {

                SqlWhere where = new SqlWhere();
                where.ColumnName = Pro.GallaLor.DalModel.Baidu.ColumnName.EAccount.AccountID.ToString();
                where.Connection = ConnectionSign.And;
                where.Search = SearchSign.Equal;
                where.Value = id;
                DbConnection connection = Pro.GallaLor.Bll.Setting.iBaiduAccount.GetDbConnection(key);
                ICommand command = Pro.GallaLor.Bll.Setting.iBaiduAccount.GetSelectFullCommand(connection,
                    new List<SqlWhere>() { where }, null, null, null);
                Pro.GallaLor.Bll.Setting.iCustomDbOper.GetDbDataReader(command, delegate(DbDataReader reader)
                {
                    if (reader != null)
                    {
                        while (reader.Read())
                        {
                            Pro.GallaLor.DalModel.Baidu.MAccount m = ReaderToModel(reader);
                            model = m;
                        }
                    }
                });
                return model;
            }
            catch (Exception ex)
            {
                Pro.GallaLor.Log.MyLog.GallaLor.Print.Error("Begin GetViewModel", ex);
                return model;
            }
        }

        /// <summary>
        /// 将当前行转换为Account类
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static Pro.GallaLor.DalModel.Baidu.MAccount ReaderToModel(DbDataReader reader)
        {
            // Each column is fetched by its EAccount enum name, so the reader must contain every
            // column listed here or the indexer throws. A DBNull value leaves that property at
            // whatever a new MAccount starts with.
            Pro.GallaLor.DalModel.Baidu.MAccount model = new Pro.GallaLor.DalModel.Baidu.MAccount();
            object value = null;
            // Both key columns go through the same DBNull test as the rest, so a row with a null
            // key still yields a model, with that key left at its default.
            value = reader[Pro.GallaLor.DalModel.Baidu.ColumnName.EAccount.AccountUuid.ToString()];
            if (value != DBNull.Value)
            {
                model.AccountUuid = (string)value;
            }
            value = reader[Pro.GallaLor.DalModel.Baidu.ColumnName.EAccount.AccountID.ToString()];
            if (value != DBNull.Value)
            {
                // The direct unboxing casts need the provider to return exactly these CLR types:
                // Int64 for AccountID, Double for the money columns, Boolean for the flags and
                // DateTime for CreateDate. Any other boxed type raises InvalidCastException, which
                // the GetModel overloads catch and log.
                model.AccountID = (long)value;
            }
            value = reader[Pro.GallaLor.DalModel.Baidu.ColumnName.EAccount.AccountSID.ToString()];
            if (value != DBNull.Value)
            {
                model.AccountSID = (string)value;
            }
            value = reader[Pro.GallaLor.DalModel.Baidu.ColumnName.EAccount.AccountName.ToString()];
            if (value != DBNull.Value)
            {
                model.AccountName = (string)value;
            }
            value = reader[Pro.GallaLor.DalModel.Baidu.ColumnName.EAccount.Balance.ToString()];
            if (value != DBNull.Value)
            {
                model.Balance = (double)value;
            }
            value = reader[Pro.GallaLor.DalModel.Baidu.ColumnName.EAccount.Cost.ToString()];
            if (value != DBNull.Value)
            {
                model.Cost = (double)value;
            }
            value = reader[Pro.GallaLor.DalModel.Baidu.ColumnName.EAccount.Payment.ToString()];
            if (value != DBNull.Value)
            {
                model.Payment = (double)value;
            }
            value = reader[Pro.GallaLor.DalModel.Baidu.ColumnName.EAccount.BudgetType.ToString()];
            if (value != DBNull.Value)
            {
                // BudgetType alone goes through text, so any integral boxed type is accepted. An
                // Int64 value 2 becomes "2" and then int 2. A value outside the int range makes
                // int.Parse throw OverflowException.
                model.BudgetType = int.Parse(value.ToString());
            }
            value = reader[Pro.GallaLor.DalModel.Baidu.ColumnName.EAccount.Budget.ToString()];
            if (value != DBNull.Value)
            {
                model.Budget = (double)value;
            }
            value = reader[Pro.GallaLor.DalModel.Baidu.ColumnName.EAccount.RegionTarget.ToString()];
            if (value != DBNull.Value)
            {
                model.RegionTarget = (string)value;
            }
            value = reader[Pro.GallaLor.DalModel.Baidu.ColumnName.EAccount.ExcludeIp.ToString()];
            if (value != DBNull.Value)
            {
                model.ExcludeIp = (string)value;
            }
            value = reader[Pro.GallaLor.DalModel.Baidu.ColumnName.EAccount.OpenDomains.ToString()];
            if (value != DBNull.Value)
            {
                model.OpenDomains = (string)value;
            }
            value = reader[Pro.GallaLor.DalModel.Baidu.ColumnName.EAccount.RegDomains.ToString()];
            if (value != DBNull.Value)
            {
                model.RegDomains = (string)value;
            }
            value = reader[Pro.GallaLor.DalModel.Baidu.ColumnName.EAccount.BudgetOfflineTime.ToString()];
            if (value != DBNull.Value)
            {
                model.BudgetOfflineTime = (string)value;
            }
            value = reader[Pro.GallaLor.DalModel.Baidu.ColumnName.EAccount.WeeklyBudget.ToString()];
            if (value != DBNull.Value)
            {
                model.WeeklyBudget = (string)value;
            }
            value = reader[Pro.GallaLor.DalModel.Baidu.ColumnName.EAccount.IsDynamicCreative.ToString()];
            if (value != DBNull.Value)
            {
                model.IsDynamicCreative = (bool)value;
            }
            value = reader[Pro.GallaLor.DalModel.Baidu.ColumnName.EAccount.DynamicCreativeParam.ToString()];
            if (value != DBNull.Value)
            {
                model.DynamicCreativeParam = (string)value;
            }
            value = reader[Pro.GallaLor.DalModel.Baidu.ColumnName.EAccount.IsDynamicTagSublink.ToString()];
            if (value != DBNull.Value)
            {
                model.IsDynamicTagSublink = (bool)value;
            }
            value = reader[Pro.GallaLor.DalModel.Baidu.ColumnName.EAccount.IsDynamicTitle.ToString()];
            if (value != DBNull.Value)
            {
                model.IsDynamicTitle = (bool)value;
            }
            value = reader[Pro.GallaLor.DalModel.Baidu.ColumnName.EAccount.IsDynamicHotRedirect.ToString()];
            if (value != DBNull.Value)
            {
                model.IsDynamicHotRedirect = (bool)value;
            }
            value = reader[Pro.GallaLor.DalModel.Baidu.ColumnName.EAccount.CreateDate.ToString()];
            if (value != DBNull.Value)
            {
                model.CreateDate = (DateTime)value;
            }
            return model;
        }
        #endregion

        #region ExecuteScalar
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="key">数据库连接</param>
        /// <param name="column">查找的列</param>
        /// <param name="wheres">查询条件</param>
        /// <param name="sorts">排序</param>
        /// <returns></returns>
        public static object ExecuteScalar(DBKey key, string column, List<SqlWhere> wheres,
            List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null)
        {
            // The connection and command are built outside the try, so failures there reach the
            // caller. Only errors while executing are logged and turned into a boxed 0, which
            // looks the same as a real scalar 0.
            DbConnection connection = Setting.iBaiduAccount.GetDbConnection(key);
            ICommand command = Setting.iBaiduAccount.GetSelectCommand(connection, wheres, sorts, group, limit, column);
            try
            {
                return Setting.iBaiduAccount.ExecuteScalar(command);
            }
            catch (Exception ex)
            {
                Pro.GallaLor.Log.MyLog.GallaLor.Print.Error("ExecuteScalar Account", ex);
                return 0;
            }
        }
        #endregion

        #region Insert/Update/Delete
        /// <summary>
        /// Single-row insert with no explicit transaction. It returns whatever ExecuteNonQuery
        /// returns, or 0 after logging if execution throws. As in ExecuteScalar, errors while
        /// building the command are not caught.
        /// </summary>
        public static int Insert(DBKey key, Pro.GallaLor.DalModel.Baidu.MAccount model)
        {
            DbConnection connection = Setting.iBaiduAccount.GetDbConnection(key);
            ICommand command = Setting.iBaiduAccount.GetInsertCommand(connection, model);
            try
            {
                return Setting.iBaiduAccount.ExecuteNonQuery(command);
            }
            catch (Exception ex)
            {
                Pro.GallaLor.Log.MyLog.GallaLor.Print.Error("Insert Account", ex);
                return 0;
            }
        }

        /// <summary>
        /// The command is built from model and wheres by GetUpdateCommand. 0 comes back both on an
        /// execution error and when ExecuteNonQuery itself returns 0.
        /// </summary>
        public static int Update(DBKey key, Pro.GallaLor.DalModel.Baidu.MAccount model, List<SqlWhere> wheres)
        {
            DbConnection connection = Setting.iBaiduAccount.GetDbConnection(key);
            ICommand command = Setting.iBaiduAccount.GetUpdateCommand(connection, model, wheres);
            try
            {
                return Setting.iBaiduAccount.ExecuteNonQuery(command);
            }
            catch (Exception ex)
            {
                Pro.GallaLor.Log.MyLog.GallaLor.Print.Error("Update Account", ex);
                return 0;
            }
        }

        /// <summary>
        /// Same pattern as Update: the command is built from wheres outside the try, and an
        /// execution error is logged and turned into 0.
        /// </summary>
        public static int Delete(DBKey key, List<SqlWhere> wheres)
        {
            DbConnection connection = Setting.iBaiduAccount.GetDbConnection(key);
            ICommand command = Setting.iBaiduAccount.GetDeleteCommand(connection, wheres);
            try
            {
                return Setting.iBaiduAccount.ExecuteNonQuery(command);
            }
            catch (Exception ex)
            {
                Pro.GallaLor.Log.MyLog.GallaLor.Print.Error("Delete Account", ex);
                return 0;
            }
        }
        #endregion

        #region InsertAsyncCallbackEvent/UpdateAsyncCallbackEvnet
        /// <summary>
        /// 插入数据
        /// </summary>
        /// <param name="list">Account类集合</param>
        public static void Insert(DBKey key, List<Pro.GallaLor.DalModel.Baidu.MAccount> list,
            AsyncCallback InsertAsyncCallbackEvent)
        {
            // A null or empty list returns at once without invoking the callback, so in that case
            // no Succeed or Failure notification is ever delivered.
            if (list == null || list.Count < 1)
            {
                return;
            }
            DbConnection connection = Pro.GallaLor.Bll.Setting.iBaiduAccount.GetDbConnection(key);
            // One result object tracks the whole batch. Totality is the item count, CurrentNumber
            // counts the items done so far, Tag holds the latest ExecuteNonQuery return value, and
            // State stays Active until it becomes Succeed or Failure.
            InsertAsyncCallbackEventResult result = new InsertAsyncCallbackEventResult();
            result.State = MyAsyncCallbackModel.StateType.Active;
            result.Totality = list.Count;
            // The batch body is a delegate given to ManagerConnection.AcquireWrite together with
            // the connection by reference. The transaction is begun on the connection variable as
            // it stands when the delegate runs.
            ManagerConnection.AcquireWrite(ref connection, delegate()
            {
                DbTransaction trans = connection.BeginTransaction();
                try
                {
                    ICommand command;
                    foreach (var d in list)
                    {
                        //执行插入
                        command = Pro.GallaLor.Bll.Setting.iBaiduAccount.GetInsertCommand(connection, d);
                        // Each command is built on the same connection the transaction was begun
                        // on. Tag is overwritten for each item, so after the loop it holds only
                        // the last item's result.
                        result.Tag = Pro.GallaLor.Bll.Setting.iBaiduAccount.ExecuteNonQuery(command);

                        //InsertAsyncCallbackEvent事件，传入MyAsyncCallbackModel值
                        if (InsertAsyncCallbackEvent != null)
                        {
                            // CurrentNumber advances only when a callback exists, and before the
                            // callback is called, so the callback for the k-th item sees k.
                            result.CurrentNumber++;
                            InsertAsyncCallbackEvent(new MyAsyncResult(result));
                        }
                    }
                    // Commit is reached only after every item has run without an exception. A
                    // single failure jumps to the catch, which rolls the transaction back.
                    trans.Commit();
                    //执行结束，参数State为完成
                    result.State = MyAsyncCallbackModel.StateType.Succeed;
                    // Example: a list of 3 items produces progress callbacks with CurrentNumber 1,
                    // 2 and 3, then a final Succeed callback that also carries 3.
                    result.CurrentNumber = result.Totality;
                    if (InsertAsyncCallbackEvent != null)
                    {
                        InsertAsyncCallbackEvent(new MyAsyncResult(result));
                    }
                }
                catch (Exception ex)
                {
                    Pro.GallaLor.Log.MyLog.GallaLor.Print.Error("Rollback Inserts Account", ex);
                    // If item 2 of 3 throws, the callback has already seen CurrentNumber 1. It
                    // then receives Failure with CurrentNumber still 1, because the increment for
                    // the failing item is never reached.
                    trans.Rollback();
                    result.State = MyAsyncCallbackModel.StateType.Failure;
                    if (InsertAsyncCallbackEvent != null)
                    {
                        InsertAsyncCallbackEvent(new MyAsyncResult(result));
                    }
                }
                finally
                {
                    //释放list使得内存释放
                    list = null;
                }
            });
        }

        /// <summary>
        /// 更新表数据
        /// </summary>
        /// <param name="list">Account类集合</param>
        public static void Update(DBKey key, List<Pro.GallaLor.DalModel.Baidu.MAccount> list,
            AsyncCallback UpdateAsyncCallbackEvnet)
        {
            // Mirrors the batch Insert. A null or empty list returns with no callback, each item
            // gets its own update command, and progress plus the final Succeed or Failure go
            // through the callback.
            if (list == null || list.Count < 1)
            {
                return;
            }
            DbConnection connection = Pro.GallaLor.Bll.Setting.iBaiduAccount.GetDbConnection(key);
            UpdateAsyncCallbackEvnetResult result = new UpdateAsyncCallbackEvnetResult();
            result.State = MyAsyncCallbackModel.StateType.Active;
            result.Totality = list.Count;
            ManagerConnection.AcquireWrite(ref connection, delegate()
            {
                DbTransaction trans = connection.BeginTransaction();
                try
                {
                    ICommand command;
                    foreach (var d in list)
                    {
                        //执行更新
                        command = Pro.GallaLor.Bll.Setting.iBaiduAccount.GetUpdateCommand(connection, d, null);
                        // GetUpdateCommand receives null wheres here, so which row each model
                        // updates is decided by the data layer's command builder, not by a filter
                        // from the caller.
                        result.Tag = Pro.GallaLor.Bll.Setting.iBaiduAccount.ExecuteNonQuery(command);

                        //UpdateAsyncCallbackEvnet事件，传入MyAsyncCallbackModel值
                        if (UpdateAsyncCallbackEvnet != null)
                        {
                            // As in Insert, counting and progress callbacks happen only when a
                            // callback was passed.
                            result.CurrentNumber++;
                            UpdateAsyncCallbackEvnet(new MyAsyncResult(result));
                        }
                    }
                    trans.Commit();
                    //执行结束，参数State为完成
                    result.State = MyAsyncCallbackModel.StateType.Succeed;
                    result.CurrentNumber = result.Totality;
                    if (UpdateAsyncCallbackEvnet != null)
                    {
                        UpdateAsyncCallbackEvnet(new MyAsyncResult(result));
                    }
                }
                catch (Exception ex)
                {
                    Pro.GallaLor.Log.MyLog.GallaLor.Print.Error("Rollback Updates Bidding", ex);
                    // Any failing item rolls back the transaction. The callback then receives
                    // Failure with CurrentNumber equal to the number of items finished before it.
                    trans.Rollback();
                    result.State = MyAsyncCallbackModel.StateType.Failure;
                    if (UpdateAsyncCallbackEvnet != null)
                    {
                        UpdateAsyncCallbackEvnet(new MyAsyncResult(result));
                    }
                }
                finally
                {
                    //释放list使得内存释放
                    list = null;
                }
            });
        }
        #endregion

        #region GetList/GetDataReader/GetCount
        /// <summary>
        /// 获取Account类的集合
        /// </summary>
        /// <param name="wheres">条件</param>
        /// <param name="sorts">排序</param>
        /// <param name="columns">查询的参数，可为空</param>
        /// <returns></returns>
        public static List<Pro.GallaLor.DalModel.Baidu.MAccount> GetList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts,
            SqlGroup group, SqlLimit limit, params Pro.GallaLor.DalModel.Baidu.ColumnName.EAccount[] columns)
        {
            // The data layer does both the query and the mapping to MAccount. On failure an empty
            // list is returned, which looks the same as a query with no rows. Omitting columns
            // passes an empty array, while an explicit null, as GetBindingDataIndex passes,
            // arrives as a null array.
            try
            {
                DbConnection connection = Setting.iBaiduAccount.GetDbConnection(key);
                List<Pro.GallaLor.DalModel.Baidu.MAccount> list = Setting.iBaiduAccount.GetList(
                    connection, wheres, sorts, group, limit, columns);
                return list;
            }
            catch (Exception ex)
            {
                Pro.GallaLor.Log.MyLog.GallaLor.Print.Error("Begin GetList", ex);
                return new List<Pro.GallaLor.DalModel.Baidu.MAccount>();
            }
        }

        /// <summary>
        /// 获取数据表
        /// </summary>
        /// <param name="wheres"></param>
        /// <param name="sorts"></param>
        /// <param name="group"></param>
        /// <param name="limit"></param>
        /// <param name="columns"></param>
        /// <returns></returns>
        public static DataTable GetTable(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, 
            SqlGroup group, SqlLimit limit, params Pro.GallaLor.DalModel.Baidu.ColumnName.EAccount[] columns)
        {
            // Unlike GetList, a failure here returns null rather than an empty table, so callers
            // must test for null.
            try
            {
                DbConnection connection = Setting.iBaiduAccount.GetDbConnection(key);
                ICommand command = Setting.iBaiduAccount.GetSelectCommand(connection, wheres, sorts, group, limit, columns);
                return Setting.iBaiduAccount.GetDataTable(command);
            }
            catch (Exception ex)
            {
                Pro.GallaLor.Log.MyLog.GallaLor.Print.Error("Begin GetTable", ex);
                return null;
            }
        }

        /// <summary>
        /// 获取DbDataReader
        /// </summary>
        /// <param name="wheres"></param>
        /// <param name="sorts"></param>
        /// <param name="group"></param>
        /// <param name="limit"></param>
        /// <param name="columns"></param>
        /// <returns></returns>
        public static void GetDataReader(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts,
            SqlGroup group, SqlLimit limit, IDbDataReaderCallBack callback, params Pro.GallaLor.DalModel.Baidu.ColumnName.EAccount[] columns)
        {
            // Rows reach the caller only through callback, which GetDbDataReader invokes. On an
            // exception the error is logged and the method returns normally, so the callback may
            // never run and the caller gets no other signal.
            try
            {
                DbConnection connection = Setting.iBaiduAccount.GetDbConnection(key);
                ICommand command = Setting.iBaiduAccount.GetSelectCommand(connection, wheres, sorts, group, limit, columns);
                Setting.iBaiduAccount.GetDbDataReader(command, callback);
            }
            catch (Exception ex)
            {
                Pro.GallaLor.Log.MyLog.GallaLor.Print.Error("Begin GetDataReader", ex);
            }
        }

        public static int GetCount(DBKey key, List<SqlWhere> wheres)
        {
            try
            {
                DbConnection connection = Setting.iBaiduAccount.GetDbConnection(key);
                // Count(*) is passed as the selected column text, and MyConvert.ToInt turns the
                // boxed scalar into an int. A failure gives 0, the same as an empty match.
                ICommand command = Setting.iBaiduAccount.GetSelectCommand(connection, wheres, null, null, null, "Count(*)");
                return Pro.Common.MyConvert.ToInt(Setting.iBaiduAccount.ExecuteScalar(command));
            }
            catch (Exception ex)
            {
                Pro.GallaLor.Log.MyLog.GallaLor.Print.Error("Begin GetCount", ex);
                return 0;
            }
        }

        /// <summary>
        /// 获取model类信息
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static Pro.GallaLor.DalModel.Baidu.MAccount GetMAccount(DBKey key)
        {
            // The data layer builds the model from the connection alone. On error a new empty
            // MAccount is returned rather than null.
            try
            {
                DbConnection connection = Setting.iBaiduAccount.GetDbConnection(key);
                return Setting.iBaiduAccount.GetMAccount(connection);
            }
            catch (Exception ex)
            {
                Pro.GallaLor.Log.MyLog.GallaLor.Print.Error("Begin GetList", ex);
                return new Pro.GallaLor.DalModel.Baidu.MAccount();
            }
        }

        /// <summary>
        /// 获取下线列表
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static List<Pro.GallaLor.Model.MOfflineTime> GetOfflineTime(DBKey key)
        {
            // Offline-time entries come straight from the data layer, and an error gives an empty
            // list.
            try
            {
                DbConnection connection = Setting.iBaiduAccount.GetDbConnection(key);
                return Setting.iBaiduAccount.GetOfflineTime(connection);
            }
            catch (Exception ex)
            {
                Pro.GallaLor.Log.MyLog.GallaLor.Print.Error("Begin GetOfflineTime", ex);
                return new List<Pro.GallaLor.Model.MOfflineTime>();
            }
        }
        #endregion

    }
    
}
