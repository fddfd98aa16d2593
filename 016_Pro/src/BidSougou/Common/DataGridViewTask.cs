/*
 * Loads keyword rows from SQLite on a background thread and hands each one to the grid as a
 * DataGridIndexData packet. The constructor starts one listener thread that takes queued read
 * commands. Each AddTask or ClearTask replaces the GUID token, and a running load compares its
 * command's Tag with that token at each step, stopping once it is stale. When several commands are
 * queued, older ones are dropped in favour of later ones. Each load runs on its own thread, which
 * the listener joins, so only one load runs at a time. A current load calls TaskClearIndex before
 * its rows and TaskReadIndex(null, true) at the end.
 */
using Pro.Bidding.SQLite;
using Pro.BidSogou.Dal.BidData;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Collections.Concurrent;
using System.Threading;
using Pro.Common;
using Pro.BidSqlite;
using Pro.Bidding.Enum;
using static Pro.Bidding.Enum.BidEnum;
using Pro.BidSogou.Common.DataGrid;

namespace Pro.BidSogou.Common
{
    public class DataGridViewTask<T>
    {
        /// <summary>
        /// Queue of pending read commands; AddTask writes to it and the listener thread takes from
        /// it.
        /// </summary>
        BlockingCollection<DBDataReaderModel> data = null;
        /// <summary>
        /// Generation token; only a command whose Tag equals it may keep delivering rows.
        /// </summary>
        string GUID = null;
        Thread thread = null;

        /// <summary>
        /// 清理加载索引
        /// </summary>
        public Action TaskClearIndex;

        /// <summary>
        /// 读到索引
        /// </summary>
        public Action<DataGridIndexData<T>, bool> TaskReadIndex;

        public DataGridViewTask()
        {
            this.data = new BlockingCollection<DBDataReaderModel>();
            this.GUID = MyTools.NewGuid();
            this.thread = null;

            if (null == this.thread)
            {
                // The listener is a background thread, so it does not keep the process alive; it
                // loops for the object's lifetime.
                this.thread = new Thread(WListining);
                this.thread.IsBackground = true;
                this.thread.Start();
            }
        }



        /// <summary>
        /// 添加一个任务
        /// </summary>
        public void AddTask(DBKey key, BidSqlite.ICommand comm, List<string> columns)
        {
            // A new token is taken before queuing, so a load already running sees a mismatch and
            // stops at its next check.
            this.GUID = MyTools.NewGuid();
            DBDataReaderModel model = new DBDataReaderModel();
            model.SetCommand(comm);
            model.SetKey(key);
            model.SetColumns(columns);
            model.Tag = this.GUID;
            this.data.Add(model);
        }

        /// <summary>
        /// 清理等待执行的任务
        /// </summary>
        public void ClearTask()
        {
            try
            {
                // Changing the token stops a running load without sending its end signal, and
                // emptying the queue drops pending commands; any exception is logged.
                this.GUID = MyTools.NewGuid();
                BlockingCollectionEx.Clear<DBDataReaderModel>(this.data);
            }
            catch (Exception ex)
            {
                BidSogouLog.BidSogou.Print.Error("Clear", ex);
            }
        }

        internal void WListining(object o)
        {
            while (true)
            {
                try
                {
                    // Take blocks until a command is queued.
                    var model = this.data.Take();

                    //如果后面还有任务就跳过当前任务接着下一循环
                    if (this.data.Count() != 0) continue;

                    Thread task = new Thread(WExecuteTask);
                    task.IsBackground = true;
                    task.Name = "DataGridViewTask.WExecuteTask";
                    task.Start(model);
                    // Joining makes the listener wait for the load to finish before taking the
                    // next command.
                    task.Join();

                }
                catch (Exception ex)
                {
                    BidSogouLog.BidSogou.Print.Error("WListining", ex);
                }
            }
        }

        /// <summary>
        /// 执行读取数据的命令
        /// </summary>
        private void WExecuteTask(object arg)
        {
            DBDataReaderModel model = arg as DBDataReaderModel;
            // A stale command returns before opening a connection, and because it returns before
            // the try block, it sends no end signal.
            if (model.Tag != this.GUID) return;

            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(model.GetKey());
                //不直接使用构建数据对象因为会产生多余的数据PlanGroupManage的不需要的
                DBidKeyword data = new DBidKeyword();
                data.GetDataReader(conn, model.GetCommand(), DataReader =>
                {
                    if (null == DataReader) return;
                    if (model.Tag != this.GUID)
                        return;

                    try
                    {
                        if (model.Tag != this.GUID)
                            return;

                        // The view is cleared only after the reader is obtained and the command is
                        // still current, just before the first row.
                        if (null != this.TaskClearIndex)
                            this.TaskClearIndex();

                        while (DataReader.Read())
                        {
                            if (model.Tag != this.GUID)
                                break;

                            long groupid = -1;
                            long planid = -1;

                            // Unboxing requires each column's runtime type to match the cast
                            // exactly, for example long for the ids and double for Price. A
                            // mismatch throws, ends the row loop, and is logged by the catch
                            // below.
                            groupid = (long)DataReader["BidGroupID"];
                            planid = (long)DataReader["BidPlanID"];

                            // T must be the exact runtime type stored in the Uuid column for this
                            // cast to succeed.
                            T uuid = (T)DataReader["Uuid"];

                            //加载到视图
                            if (null == TaskReadIndex)
                                break;

                            if (model.Tag != this.GUID)
                                break;

                            DataGridIndexData<T> t = new DataGridIndexData<T>(model.GetKey(), uuid, groupid, planid);

                            // Marks the packet as loaded from the database rather than left at its
                            // defaults.
                            t.IsDefault = false;
                            t.DeviceIndex = DataValueIndex.GetDeviceIndex((EDeviceType)(int)DataReader["BidType"]);
                            int provinceValue = 0;
                            provinceValue = (int)DataReader["Province"];
                            t.RegionIndex = DataValueIndex.GetRegionIndex(provinceValue, DataReader["City"].ToInt());
                            t.SpeedIndex = DataValueIndex.GetSpeedIndex((EEnableEstimate)(int)DataReader["EnableSpeedUp"]);
                            t.BidModeIndex = DataValueIndex.GetBidModeIndex((ERankTypeState)(int)DataReader["EnableBidMode"]);
                            t.PriorityIndex = DataValueIndex.GetPriorityIndex((EPriority)(int)DataReader["Level"]);
                            t.RunWayIndex = DataValueIndex.GetRunWayIndex((EBiddingWays)(int)DataReader["Channel"]);
                            t.RankTargetIndex = DataValueIndex.GetRankTargetIndex((EBiddingRulesType)DataReader["RankTargetType"], (int)DataReader["RankFrom"], (int)DataReader["RankTo"]);
                            t.MaxPriceIndex = DataValueIndex.GetPriceIndex((double)DataReader["Price"]);
                            t.MinPriceIndex = DataValueIndex.GetPriceIndex((double)DataReader["MinPrice"]);
                            t.OverMaxPriceIndex = DataValueIndex.GetOverMaxPriceIndex((int)DataReader["EnableOverTop"]);
                            t.RestorePrice = DataValueIndex.GetRestorePrice((double)DataReader["RestoreBidPrice"]);

                            t.BidPauseIndex = DataValueIndex.GetBiddingPauseIndex((EBiddingPause)(int)DataReader["EnableBidPause"]);

                            // false tells the receiver that more rows may follow; the finally
                            // block sends null with true once the load ends.
                            this.TaskReadIndex(t, false);
                        }
                    }
                    catch (Exception ex)
                    {
                        BidSogouLog.BidSogou.Print.Error("WListining", ex);
                    }
                });
            }
            catch (Exception ex)
            {
                BidSogouLog.BidSogou.Print.Error("WListining", ex);
            }
            finally
            {
                try
                {
                    // Runs after success or an exception. The end signal is sent only if no newer
                    // command or clear has replaced the token.
                    if (model.Tag == this.GUID)
                    {
                        TaskReadIndex(null, true);
                    }
                }
                catch(Exception ex)
                {
                    BidSogouLog.BidSogou.Print.Error("WListining", ex);
                }
            }
        }

    }
}
