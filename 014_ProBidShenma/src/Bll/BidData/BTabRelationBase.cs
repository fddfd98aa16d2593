/*
 * A static data-access layer for the merchant promotion relation table that sits over one shared
 * DTabRelation instance. Each method first gets a SQLite connection for the given DBKey from
 * ManagerConnection, then asks DTabRelation to build a select, insert, update or delete command on
 * that connection. It then runs the command directly (SynchroExec) or hands it off with a callback
 * (AsynchroExec). Batch methods build every command up front and pass the whole list to a single
 * exec call. Exceptions are caught and logged through DBSqliteLog and reach the caller as null,
 * false or an Error callback.
 */
using Pro.BidSqlite;
using System;
using System.Collections.Generic;
using System.Data.Common;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Dal.BidData;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
using System.Runtime.CompilerServices;
using Pro.BidSqlite.DBLog;
using System.Web;

namespace Pro.BidShenma.Bll.BidData
{
    /// <summary>
    /// 商家推广关系表基类
    /// </summary>
    public class BTabRelationBase
    {
       /// <summary>
       /// One static instance serves every method and every database, because the connection is
       /// passed in on each call instead of being held by the instance.
       /// </summary>
       protected static DTabRelation mDTabRelation = new DTabRelation();

        #region 查
       /// <summary>
       /// 查询记录（同步）
       /// </summary>
       /// <param name="wheres">条件</param>
       /// <param name="sorts">排序</param>
       /// <param name="group">分组</param>
       /// <param name="limit">限制</param>
       /// <returns>多条记录</returns>
       [MethodImpl(MethodImplOptions.NoInlining)]
       public static List<MTabRelation> GetList(DBKey key,List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ETabRelation[] columns)
       {
           // Any exception is logged and turned into null, including one from connection lookup.
           // Callers must check for null before iterating.
           try
           {
               // The connection is resolved from the key on every call, so the same methods can
               // query different databases.
               var connection=ManagerConnection.GetSQLiteConnection(key);
               // The params columns array goes straight to the data layer to pick the columns to
               // read.
               var result = mDTabRelation.GetList(connection,wheres, sorts, group, limit,columns);
               return result;
           }
           catch (Exception ex)
           {
               DBSqliteLog.BLL.Print.Error("查询商家推广关系表错误", ex);
               return null;
           }
       }

       /// <summary>
       /// 返回单个查询结果 记录（同步）
       /// </summary>
       /// <param name="wheres">条件</param>
       /// <param name="sorts">排序</param>
       /// <param name="group">分组</param>
       /// <param name="limit">限制</param>
       /// <param name="searchvalue">要查询的情境值</param>
       /// <returns>单个结果</returns>
       [MethodImpl(MethodImplOptions.NoInlining)]
       public static object GetScalar(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string searchvalue)
       {
           // Errors are logged and turned into null, so a null result alone does not tell the
           // caller whether the query failed.
           try
           {
               var connection=ManagerConnection.GetSQLiteConnection(key);
               // searchvalue is passed through as the value the scalar query reads; the filter,
               // sort, group and limit work as in GetList.
               var result = mDTabRelation.ExecuteScalar(connection,wheres, sorts, group, limit, searchvalue);
               return result;
           }
           catch (Exception ex)
           {
               DBSqliteLog.BLL.Print.Error("查询商家推广关系表错误", ex);
               return null;
           }
       }
        #endregion
       
        #region 增
       /// <summary>
       /// 增加一条记录（同步）
       /// </summary>
       /// <param name="mTabRelation">表对象实体</param> 
       /// <returns>单个表对象实体</returns>
       [MethodImpl(MethodImplOptions.NoInlining)]
       public static bool Insert(DBKey dbKey,MTabRelation mTabRelation)
       {
           try
           {
               // The throw is inside the try, so a null record is logged and the caller gets
               // false, not an exception.
               if (mTabRelation == null)throw new Exception("增加失败,空指针,商家推广关系表记录");
               var connection=ManagerConnection.GetSQLiteConnection(dbKey);
               var command = mDTabRelation.GetInsertCommand(connection,mTabRelation);
               // Both null arguments mean a single insert reports no progress and cannot be
               // cancelled.
               var result = mDTabRelation.SynchroExec(connection,command, null, null);
               return result;
           }
           catch (Exception ex)
           {
               DBSqliteLog.BLL.Print.Error("增加一条商家推广关系表记录", ex);
           }
           // Reached only after the catch block has logged an exception.
           return false;
       }
       /// <summary>
       /// 批量增加（同步）
       /// </summary>
       /// <param name="callback">回调执行结果时通知</param>
       /// <param name="cancle">用于终止批量增加的执行</param>
       /// <returns>终止后执行的结果 成功为true 失败false</returns>
       [MethodImpl(MethodImplOptions.NoInlining)]
       public static bool Insert(DBKey dbKey, List<MTabRelation> mTabRelations, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
       {
           try
           {
               // A null or empty list counts as success: the callback gets CompleteSuccess with
               // AllCount 0, and no connection is requested.
               if (mTabRelations==null||mTabRelations.Count<=0)
               {
                   callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.CompleteSuccess, AllCount = 0 });
                   return true;
               }

               List<ICommand> commands = new List<ICommand>();
               var connection=ManagerConnection.GetSQLiteConnection(dbKey);
               foreach (var mTabRelation in mTabRelations)
               {
                   // Cancellation is checked only while commands are being built, before any runs.
                   // Example: five records, cancelled after two commands are built. Nothing is
                   // executed, the callback gets Stop with AllCount 5, and the method returns
                   // false.
                   if (cancle != null && cancle.IsCancle)
                   {
                       callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Stop, AllCount = mTabRelations.Count });
                       return false;
                   }
                   var command = mDTabRelation.GetInsertCommand(connection,mTabRelation);
                   commands.Add(command);
               }

               // All built commands go to one SynchroExec call, and its result is the method's
               // result.
               return mDTabRelation.SynchroExec(connection,commands, callback, cancle);
           }
           catch (Exception ex)
           {
               // On an exception the callback gets Error with AllCount 0, and the method then
               // falls through to return false.
               callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
               DBSqliteLog.BLL.Print.Error("批量增加商家推广关系表记录", ex);
           }
           return false;
       }

       /// <summary>
       /// 增加一条记录（异步）
       /// </summary>
       /// <param name="callback">回调执行结果</param>
       [MethodImpl(MethodImplOptions.NoInlining)]
       public static void AsynInsert(DBKey dbKey,MTabRelation mTabRelation, DBNonQueryCallBack callback = null)
       {
           try
           {
               // A null record is thrown inside the try, so it reaches the caller as an Error
               // callback, not as an exception.
               if (mTabRelation == null)throw new Exception("增加失败,空指针,商家推广关系表记录");
               var connection=ManagerConnection.GetSQLiteConnection(dbKey);
               var command = mDTabRelation.GetInsertCommand(connection,mTabRelation);
               // The method returns nothing, so the insert result reaches the caller only through
               // the callback.
               mDTabRelation.AsynchroExec(connection,command, callback);
           }
           catch (Exception ex)
           {
               // This handles only failures that happen before the handoff to AsynchroExec, such
               // as connection lookup or command building.
               callback?.Invoke(new DBNonQueryEvent(){State=EQueryState.Error,AllCount = 0 });
               DBSqliteLog.BLL.Print.Error("异步增加一条商家推广关系表记录", ex);
           }
       }
       /// <summary>
       /// 批量增加（异步）
       /// </summary>
       /// <param name="callback">回调执行结果时通知(记录第几次执行成功添加)</param>
       [MethodImpl(MethodImplOptions.NoInlining)]
       public static void AsynInsert(DBKey dbKey,List<MTabRelation> mTabRelations, DBNonQueryCallBack callback = null)
       {
           try
           {
               // As in the synchronous batch, an empty or null list completes at once with
               // AllCount 0.
               if (mTabRelations==null||mTabRelations.Count<=0)
               {
                   callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.CompleteSuccess, AllCount = 0 });
                   return;
               }

               List<ICommand> commands = new List<ICommand>();
               var connection=ManagerConnection.GetSQLiteConnection(dbKey);
               // Unlike the synchronous batch, this overload takes no cancel token, so every
               // record is turned into a command.
               foreach (var mTabRelation in mTabRelations)
               {
                   var command = mDTabRelation.GetInsertCommand(connection,mTabRelation);
                   commands.Add(command);
               }

               mDTabRelation.AsynchroExec(connection,commands, callback);
           }
           catch (Exception ex)
           {
               // The list is known to be non-empty here, because null and empty lists returned
               // earlier. So AllCount reports the full batch size, while the synchronous batch
               // reports 0.
               callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = mTabRelations.Count });
               DBSqliteLog.BLL.Print.Error("异步批量增加商家推广关系表记录", ex);
           }
       }
        #endregion
        
        #region 改
       /// <summary>
       /// 根据Where条件同步更新一条记录  mTabRelation有值的属性(Guid不可跟新)会进行更新
       /// </summary>
       /// <param name="mTabRelation">对象属性有值会作为更新字段</param>
       /// <param name="wheres">条件</param>
       /// <returns>返回执行结果</returns>
       [MethodImpl(MethodImplOptions.NoInlining)]
       public static bool Update(DBKey dbKey,MTabRelation mTabRelation,List<SqlWhere> wheres)
       {
           try
           {
               // The record supplies the new values; per the summary, only properties that hold
               // values become update fields.
               if (mTabRelation==null)throw new Exception("修改失败,空指针 商家推广关系表记录");
               var connection=ManagerConnection.GetSQLiteConnection(dbKey);
               // wheres selects the rows to change, so one call can update several rows with the
               // same values.
               var command =mDTabRelation.GetUpdateCommand(connection,mTabRelation,wheres);
               var result = mDTabRelation.SynchroExec(connection,command, null, null);
               return result;
           }
           catch (Exception ex)
           {
               DBSqliteLog.BLL.Print.Error("根据Guid更新商家推广关系表记录", ex);
           }
           return false;
       }

       /// <summary>
       /// 批量更新（同步）
       /// </summary>
       /// <param name="mTabRelations"></param>
       /// <param name="callback">回调执行结果时通知</param>
       /// <param name="cancle">用于终止批量更新的执行</param>
       /// <returns>终止后执行的结果</returns>
       [MethodImpl(MethodImplOptions.NoInlining)]
       public static bool Update(DBKey dbKey, List<MTabRelation> mTabRelations, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
       {
           try
           {
               if (mTabRelations==null||mTabRelations.Count<=0)
               {
                   callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.CompleteSuccess, AllCount = 0 });
                   return true;
               }

               List<ICommand> commands = new List<ICommand>();
               var connection=ManagerConnection.GetSQLiteConnection(dbKey);
               foreach (var mTabRelation in mTabRelations)
               {
                   if (cancle != null && cancle.IsCancle)
                   {
                       callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Stop, AllCount = mTabRelations.Count });
                       return false;
                   }
                   // Each command is built with null wheres, so which row a record updates depends
                   // only on what GetUpdateCommand does with that record. A batch of records that
                   // share key values could update the same row more than once.
                   var command =mDTabRelation.GetUpdateCommand(connection,mTabRelation,null);
                   commands.Add(command);
               }
               // The callback and the cancel token are passed on, so execution reports progress
               // and completion and can still be cancelled.
               var result = mDTabRelation.SynchroExec(connection,commands, callback, cancle);
               return result;
           }
           catch (Exception ex)
           {
               // Errors give AllCount 0 and a false return; updates already run inside SynchroExec
               // are not undone here.
               callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
               DBSqliteLog.BLL.Print.Error("批量更新商家推广关系表记录", ex);
           }
           return false;
       }
       /// <summary>
       /// 异步更新不带条件
       /// </summary>
       /// <param name="mTabRelation">对象属性有值会作为更新字段 </param>
       /// <param name="callback">回调执行结果</param>
       [MethodImpl(MethodImplOptions.NoInlining)]
       public static void AsynUpdate(DBKey dbKey,MTabRelation mTabRelation, DBNonQueryCallBack callback = null)
       {
           try
           {
               if (mTabRelation==null)throw new Exception("修改失败,空指针,商家推广关系表记录");
               var connection=ManagerConnection.GetSQLiteConnection(dbKey);
               // This overload passes null wheres, so row selection depends only on the record
               // itself, as in the batch update.
               var command = mDTabRelation.GetUpdateCommand(connection,mTabRelation,null);
               mDTabRelation.AsynchroExec(connection,command, callback);
           }
           catch (Exception ex)
           {
               callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
               DBSqliteLog.BLL.Print.Error("异步更新商家推广关系表", ex);
           }
       }
       /// <summary>
       /// 异步更新同时带条件  mTabRelation有值的属性(Guid不可跟新)会进行更新
       /// </summary>
       /// <param name="wheres">条件</param>
       /// <param name="callback">回调执行结果</param>
       [MethodImpl(MethodImplOptions.NoInlining)]
       public static void AsynUpdate(DBKey dbKey,MTabRelation mTabRelation,List<SqlWhere> wheres ,DBNonQueryCallBack callback = null)
       {
           try
           {
               if (mTabRelation==null)throw new Exception("修改失败,空指针,商家推广关系表记录");
               var connection=ManagerConnection.GetSQLiteConnection(dbKey);
               // wheres picks the rows, and the record's set properties give the new values, the
               // same as the synchronous Update.
               var command = mDTabRelation.GetUpdateCommand(connection,mTabRelation,wheres);
               mDTabRelation.AsynchroExec(connection,command, callback);
           }
           catch (Exception ex)
           {
               callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
               DBSqliteLog.BLL.Print.Error("异步更新商家中小学教材版本表", ex);
           }
       }
       /// <summary>
       /// 异步批量更新 （mTabRelations里的每条记录要有唯一键值）
       /// </summary>
       /// <param name="mTabRelations">对象属性有值会作为更新字段</param>
       /// <param name="callback">回调执行结果,返回第几次成功的更新</param>
       [MethodImpl(MethodImplOptions.NoInlining)]
       public static void AsynUpdate(DBKey dbKey,List<MTabRelation> mTabRelations, DBNonQueryCallBack callback = null)
       {
           try
           {
               if (mTabRelations==null||mTabRelations.Count<=0)
               {
                   callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.CompleteSuccess, AllCount = 0 });
                   return;
               }

               List<ICommand> commands = new List<ICommand>();
               var connection=ManagerConnection.GetSQLiteConnection(dbKey);
               foreach (var mTabRelation in mTabRelations)
               {
                   // Null wheres per command is why the summary requires each record to carry a
                   // unique key value.
                   var command =mDTabRelation.GetUpdateCommand(connection,mTabRelation,null);
                   commands.Add(command);
               }

               // One AsynchroExec call receives the whole batch, and per the summary the callback
               // reports progress for each update.
               mDTabRelation.AsynchroExec(connection,commands, callback);
           }
           catch (Exception ex)
           {
               // As in the asynchronous batch insert, AllCount is the full list size; the list is
               // non-null here because the empty check returned earlier.
               callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = mTabRelations.Count });
               DBSqliteLog.BLL.Print.Error("异步批量更新 商家推广关系表", ex);
           }
       }
        #endregion

        #region 删
       /// <summary>
       /// 同步删除
       /// </summary>
       /// <param name="wheres">条件</param>
       /// <returns>false 失败 true 成功</returns>
       [MethodImpl(MethodImplOptions.NoInlining)]
       public static bool Delete(DBKey dbKey,List<SqlWhere> wheres)
       {
           try
           {
               var connection=ManagerConnection.GetSQLiteConnection(dbKey);
               // The conditions go unchanged to GetDeleteCommand, so which rows are removed
               // depends entirely on wheres.
               var command = mDTabRelation.GetDeleteCommand(connection,wheres);
               // It runs with no callback and no cancel token, and the boolean result of
               // SynchroExec is returned.
               var result = mDTabRelation.SynchroExec(connection,command, null, null);
               return result;
           }
           catch (Exception ex)
           {
               DBSqliteLog.BLL.Print.Error("同步删除商家推广关系表记录", ex);
           }
           return false;
       }
        /// <summary>
        /// (异步)根据条件删除 
        /// </summary>
        /// <param name="wheres">删除条件</param>
        /// <param name="callback">执行结果 只返回影响行数</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
       public static void AsynDelete(DBKey dbKey,List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                var connection=ManagerConnection.GetSQLiteConnection(dbKey);
                var command = mDTabRelation.GetDeleteCommand(connection,wheres);
                mDTabRelation.AsynchroExec(connection,command, callback);
            }
            catch (Exception ex)
            {
                // Here the log call runs before the callback, so the error is still logged if the
                // callback itself throws out of the catch block. The other asynchronous methods
                // invoke the callback first.
                DBSqliteLog.BLL.Print.Error("异步删除 商家推广关系表记录错误", ex);
                callback?.Invoke(new DBNonQueryEvent(){State=EQueryState.Error,AllCount = 0 });
            }
        }
        #endregion
    }
}
