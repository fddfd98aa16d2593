/*
 * Declares the AccountEventHandler delegate, which receives a sender object and an
 * AccountEventArgs; nothing else is declared here, so the using directives bring in no further
 * code.
 */
using System.Collections.Concurrent;
using System.Windows;
using Jwsem.MainSDK.V2.Common;
using Jwsem.qh360api.Api.Management;
using Pro.BidQH360.AccountManager.Backup;
using Pro.BidQH360.BidManager;
using Pro.BidQH360.BidManager.Enum;
using Pro.BidQH360.Common;
using Pro.BidQH360.DBFactory.Model.BidData;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidQH360.Model.BidTask.ColumnName;
using Pro.Common;
using SystemAPI = System;
using SystemDataSqlite = System.Data.SQLite;
using Pro.BidQH360.Bll.BidReport;
using Pro.BidQH360.Model.BidReport;

namespace Pro.BidQH360.AccountManager {
	/// <summary>
	/// Handlers subscribed through this delegate get the raising object as the first argument,
	/// named sernder, and the event data as args.
	/// </summary>
	public delegate void AccountEventHandler(object sernder, AccountEventArgs args);
}
