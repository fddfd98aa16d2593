using System.Collections.Concurrent;
using System.Windows;
using Jwsem.MainSDK.V2.Common;
using Jwsem.qh360api.Api.Management;
using Pro.BidQH360.AccountManager.Backup;
using Pro.BidQH360.AccountManager.Backup.impl;
using Pro.BidQH360.AccountManager.BidApi;
using Pro.BidQH360.AccountManager.BidDBFactory;
using Pro.BidQH360.AccountManager.BidParser.impl;
using Pro.BidQH360.FileCommmon;
using Pro.BidQH360.BidManager;
using Pro.BidQH360.BidManager.Enum;
using Pro.BidQH360.Common;
using Pro.BidQH360.Common.Login;
using Pro.BidQH360.Common.TasksCtrl;
using Pro.BidQH360.DBFactory.Model.BidData;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidQH360.Model.BidTask.ColumnName;
using Pro.BidQH360.Operation;
using Pro.BidQH360.PubFunc;
using Pro.BidQH360.PubFunc.Log4Net;
using Pro.Common;
using SystemAPI = System;
using SystemDataSqlite = System.Data.SQLite;
using Jwsem.Loginweb.qh360api;
using Pro.BidQH360.AccountManager.Backup.impl.BackupOpera;
using Pro.BidQH360.AccountManager.BidApi.Impl;
using Pro.BidQH360.AccountManager.CommonFuc;
using Pro.BidQH360.Bll.Account;
using Pro.BidQH360.Bll.BidReport;
using Pro.BidQH360.BllInterface.BidReport;
using Pro.BidQH360.Common.AccountManager;
using Pro.BidQH360.Model.BidReport;
using Pro.BidQH360.PubFunc.Encryption;
using Pro.BidQH360.PubFunc.Enum;

namespace Pro.BidQH360.AccountManager {
	/// <summary>
	/// Event signature for account notifications; the first parameter is the sender and keeps its
	/// spelling as declared.
	/// </summary>
	public delegate void AccountEventHandler(object sernder, AccountEventArgs args);
}
