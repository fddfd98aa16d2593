using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Threading;
using Pro.API.Shenma;
using Pro.DalSqlite.Common;
using Pro.Model;
using Pro.ProjectInterfaces;
using Xunit;

namespace Pro.Tests.ShenmaModule
{
    /// <summary>
    /// A Shenma account of its own for each test: its database (deleted after the test), the shell's setting item and the
    /// platform header the stand-in takes; the id is drawn above the given base.
    /// </summary>
    public abstract class ShenmaAccountTest : IDisposable
    {
        protected readonly long accountId;
        protected readonly DBKey key;
        protected readonly ISettingItem user;
        protected readonly ShenmaAuthHeader header;

        protected ShenmaAccountTest(long idBase)
        {
            accountId = idBase + new Random().Next(1, 99999999);
            key = new DBKey { Type = DBType.Shenma, Key = accountId.ToString() };
            Assert.True(ManagerFile.InitDataBase(key));
            user = new ISettingItem { AccountID = accountId.ToString(), AccountName = "shenma-test", LoginName = "shenma-test", AccountPassword = "pw", AccessToken = "token" };
            header = new ShenmaAuthHeader(accountId, "shenma-test", "pw", "token");
        }

        /// <summary>Runs a job of the editor to its end (Complete or Error); the rows (Tag) of its ING reports.</summary>
        protected static List<object> Run(Action<AsyncCallback> job)
        {
            List<object> rows = new List<object>();
            ManualResetEventSlim done = new ManualResetEventSlim();
            job(ar =>
            {
                MyAsyncCallbackModel state = (MyAsyncCallbackModel)ar.AsyncState;
                if (state.State == MyAsyncCallbackModel.StateType.ING) rows.Add(state.Tag);
                if (state.State == MyAsyncCallbackModel.StateType.Complete || state.State == MyAsyncCallbackModel.StateType.Error) done.Set();
            });
            Assert.True(done.Wait(TimeSpan.FromSeconds(20)));
            return rows;
        }

        public void Dispose()
        {
            ManagerConnection.DeleteDataBase(key);
            SQLiteConnection.ClearAllPools();
        }
    }
}
