/*
 * Builds SQLite commands that snapshot tag data under a backup uuid, and reads that snapshot back.
 * The three insert builders each produce an INSERT ... SELECT that copies rows from a live table
 * (keyword rules, tag relations, tags) into a backup detail table, stamping every copied row with
 * the model's Backupuuid; the caller's conditions decide which live rows are copied. The three
 * select builders read the backup tables. GetTempDetail chains them on one connection: rules
 * first, then the relations belonging to those rules' keywords, then the tags those relations
 * point to, gathered into one TabsBackupItem.
 */
using Pro.BidShenma.AccountManager.Backup;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.BidManager.Enum;
using Pro.Model.Enum;
using Pro.BidShenma.Model.BidData;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Runtime.CompilerServices;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;
namespace Pro.BidShenma.Dal.BidData
{
    /// <summary>
    /// 备份标签
    /// </summary>
    public class DKTabBackup : DKTabBackupBase
    {
        #region 新增数据
        /// <summary>
        /// 标签规则备份，返回添加标签规则的元数据
        /// </summary>
        /// <returns>添加标签规则备份的元数据</returns>
        public virtual ICommand GetInsertTabRuleCommandDetails(DbConnection connection, MKTabBackup model, List<SqlWhere> wheres)
        {
            // The uuid is not a column of the source table; it is injected as a constant parameter
            // selected "as" the Backupuuid column, so every row copied by one command carries the
            // same uuid. For uuid u and conditions matching 3 rule rows, the statement inserts 3
            // rows, each with Backupuuid u and that row's own KeywordID, Keyword and Tabs.
            MySqlString strSql = new MySqlString();
            strSql.Append($"INSERT INTO {TabBackupDetail.Table}");
            strSql.Append($"({TabBackupDetail.Backupuuid},{TabBackupDetail.KeywordID},{TabBackupDetail.Keyword},{TabBackupDetail.Tabs}");
            strSql.Append($") SELECT @{Model.BidData.MKTabBackup.GetColumnString(ColumnName.EKTabBackup.Backupuuid)} as {TabBackupDetail.Backupuuid}, KeywordID, Keyword, Tabs ");
            // The trailing space lets the clause appended by GetWhere follow the table name
            // without running into it.
            strSql.Append($"from {TbBidKeywordRule.Table} ");

            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            // Added before GetWhere runs, so it is the first entry of the final parameter array
            // and any parameters GetWhere adds come after it.
            parameters.Add(new System.Data.SQLite.SQLiteParameter() { ParameterName = Model.BidData.MKTabBackup.GetColumnString(ColumnName.EKTabBackup.Backupuuid), Value = model.Backupuuid });

            // The caller's conditions are appended here; both the SQL text and the parameter list
            // are passed by ref and extended in place.
            MySQLTools.GetWhere(wheres, ref strSql, ref parameters);

            // The command is only built here; executing it on the given connection is left to the
            // caller.
            ICommand commandDetails = new ICommand
            {
                Connection = connection,
                SqlText = strSql.ToString(),
                Parameters = parameters.ToArray()
            };
            return commandDetails;
        }

        /// <summary>
        /// Same pattern as the rule copy, applied to tag relations: TabRelationID and TabID are
        /// copied from the live relation table into the relation backup table, and each row is
        /// stamped with the model's uuid.
        /// </summary>
        public virtual ICommand GetInsertTabRelsCommands(DbConnection connection, MKTabBackup model, List<SqlWhere> wheres)
        {
            MySqlString strSql = new MySqlString();
            strSql.Append($"INSERT INTO {TabRelationBackupDetailBase.Table}");
            strSql.Append($"({TabRelationBackupDetailBase.Backupuuid},{TabRelationBackupDetailBase.TabRelationID},{TabRelationBackupDetailBase.TabID}");
            strSql.Append($") SELECT @{MKTabBackup.GetColumnString(ColumnName.EKTabBackup.Backupuuid)} as {TabRelationBackupDetailBase.Backupuuid}, {TabRelationBackupDetailBase.TabRelationID}, {TabRelationBackupDetailBase.TabID} ");
            strSql.Append($"from {TbTabRelation.Table} ");

            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            parameters.Add(new System.Data.SQLite.SQLiteParameter() { ParameterName = MKTabBackup.GetColumnString(ColumnName.EKTabBackup.Backupuuid), Value = model.Backupuuid });

            MySQLTools.GetWhere(wheres, ref strSql, ref parameters);

            ICommand commandDetails = new ICommand
            {
                Connection = connection,
                SqlText = strSql.ToString(),
                Parameters = parameters.ToArray()
            };
            return commandDetails;

        }

        /// <summary>
        /// Same pattern for the tags themselves: TabID, TabName, TabColor and IDType are copied
        /// from the live tag table into the tag backup table under the model's uuid.
        /// </summary>
        public virtual ICommand GetInsertBackupTabsCommands(DbConnection connection, MKTabBackup model, List<SqlWhere> wheres)
        {
            MySqlString strSql = new MySqlString();
            strSql.Append($"INSERT INTO {TabBackupDetailBase.Table}");
            strSql.Append($"({TabBackupDetailBase.Backupuuid},{TabBackupDetailBase.TabID},{TabBackupDetailBase.TabName},{TabBackupDetailBase.TabColor},{TabBackupDetailBase.IDType}");
            strSql.Append($") SELECT @{Model.BidData.MKTabBackup.GetColumnString(ColumnName.EKTabBackup.Backupuuid)} as {TabBackupDetailBase.Backupuuid}, {TabBackupDetailBase.TabID}, {TabBackupDetailBase.TabName}, {TabBackupDetailBase.TabColor}, {TabBackupDetailBase.IDType} ");
            strSql.Append($"from {TbTabs.Table} ");

            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            parameters.Add(new System.Data.SQLite.SQLiteParameter() { ParameterName = Model.BidData.MKTabBackup.GetColumnString(ColumnName.EKTabBackup.Backupuuid), Value = model.Backupuuid });

            MySQLTools.GetWhere(wheres, ref strSql, ref parameters);

            ICommand commandDetails = new ICommand
            {
                Connection = connection,
                SqlText = strSql.ToString(),
                Parameters = parameters.ToArray()
            };
            return commandDetails;

        }
        #endregion

        #region 查询还原数据
        /// <summary>
        /// Reads rule rows back from the rule backup table; which backup's rows come back is
        /// decided only by the conditions in wheres, because the statement text has no uuid
        /// placeholder of its own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetBackupRulesCommon(DbConnection connection, MKTabBackup model, List<SqlWhere> wheres)
        {
            MySqlString strSql = new MySqlString();
            strSql.Append($"select {TabRuleBackupDetail.Backupuuid},{TabRuleBackupDetail.KeywordID},{TabRuleBackupDetail.Keyword},{TabRuleBackupDetail.Tabs}");
            strSql.Append($" from {TabRuleBackupDetail.Table} ");

            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            parameters.Add(new System.Data.SQLite.SQLiteParameter() { ParameterName = MKTabBackup.GetColumnString(ColumnName.EKTabBackup.Backupuuid), Value = model.Backupuuid });

            MySQLTools.GetWhere(wheres, ref strSql, ref parameters);

            ICommand commandDetails = new ICommand
            {
                Connection = connection,
                SqlText = strSql.ToString(),
                Parameters = parameters.ToArray()
            };
            return commandDetails;
        }

        /// <summary>
        /// Reads relation rows back from the relation backup table; GetTempDetail passes conditions
        /// on TabRelationID and Backupuuid here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetBackupTabRelsCommon(DbConnection connection, MKTabBackup model, List<SqlWhere> wheres)
        {
            MySqlString strSql = new MySqlString();
            strSql.Append($"select {TabRelationBackupDetailBase.Backupuuid},{TabRelationBackupDetailBase.TabRelationID},{TabRelationBackupDetailBase.TabID}");
            strSql.Append($" from {TabRelationBackupDetailBase.Table} ");

            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            parameters.Add(new System.Data.SQLite.SQLiteParameter() { ParameterName = MKTabBackup.GetColumnString(ColumnName.EKTabBackup.Backupuuid), Value = model.Backupuuid });

            MySQLTools.GetWhere(wheres, ref strSql, ref parameters);

            ICommand commandDetails = new ICommand
            {
                Connection = connection,
                SqlText = strSql.ToString(),
                Parameters = parameters.ToArray()
            };
            return commandDetails;
        }

        /// <summary>
        /// Reads tag rows back from the tag backup table; GetTempDetail passes conditions on TabID
        /// and Backupuuid here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetBackupTabsCommon(DbConnection connection, MKTabBackup model, List<SqlWhere> wheres)
        {
            MySqlString strSql = new MySqlString();
            strSql.Append($"select {TabBackupDetailBase.Backupuuid},{TabBackupDetailBase.TabID},{TabBackupDetailBase.TabName},{TabBackupDetailBase.TabColor},{TabBackupDetailBase.IDType}");
            strSql.Append($" from {TabBackupDetailBase.Table} ");

            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            parameters.Add(new System.Data.SQLite.SQLiteParameter() { ParameterName = MKTabBackup.GetColumnString(ColumnName.EKTabBackup.Backupuuid), Value = model.Backupuuid });

            MySQLTools.GetWhere(wheres, ref strSql, ref parameters);

            ICommand commandDetails = new ICommand
            {
                Connection = connection,
                SqlText = strSql.ToString(),
                Parameters = parameters.ToArray()
            };
            return commandDetails;
        }
        #endregion

        /// <summary>
        /// Assembles one backup's tag data in three dependent reads, with each stage's IDs feeding
        /// the next stage's filter. Only the first read uses the caller's wheres; the later two use
        /// conditions built here from looked-up IDs and model.Backupuuid.
        /// </summary>
        public TabsBackupItem GetTempDetail(DBKey dbKey, MKTabBackup model, List<SqlWhere> wheres)
        {
            // One connection is obtained for dbKey and reused for all three reads below.
            var connection = ManagerConnection.GetSQLiteConnection(dbKey);
            var tabsBackupItem = new TabsBackupItem();
            //获取关键词拥有的标签规则
            var cmd = GetBackupRulesCommon(connection, model, wheres);
            List<MKTabRuleBackupDetail> list = new List<MKTabRuleBackupDetail>();
            // Each column is checked against DBNull before it is set, so a null column leaves that
            // model property unset instead of failing the cast.
            GetDataReader(connection, cmd, reader => {
                while (reader.Read())
                {

                    MKTabRuleBackupDetail _model = new MKTabRuleBackupDetail();
                    object ojb_Backupuuid = reader["Backupuuid"];
                    if (ojb_Backupuuid != DBNull.Value)
                    {
                        _model.SetBackupuuid((string)ojb_Backupuuid);
                    }
                    object ojb_KeywordID = reader[MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.KeywordID)];
                    if (ojb_KeywordID != DBNull.Value)
                    {
                        // An unboxing cast needs the reader to return exactly Int64 for this
                        // column; a boxed value of any other type throws InvalidCastException.
                        _model.SetKeywordID((Int64)ojb_KeywordID);
                    }
                    object ojb_Keyword = reader[MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.Keyword)];
                    if (ojb_Keyword != DBNull.Value)
                    {
                        _model.SetKeyword((string)ojb_Keyword);
                    }
                    object ojb_Tabs = reader[MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.Tabs)];
                    if (ojb_Tabs != DBNull.Value)
                    {
                        _model.SetTabs((Int64)ojb_Tabs);
                    }

                    list.Add(_model);

                }
            });
            tabsBackupItem.RulesBackupDetails = list;
            //获取拥有的关联表，和标签 
            List<long> ruleIds = new List<long>();
            // The keyword IDs of every rule row read become the input to the relation lookup. They
            // keep read order and are not deduplicated.
            foreach (var item in list)
            {
                ruleIds.Add(item.KeywordID);
            }
            // These relation IDs come from BBidKeywordRules rather than from the backup tables,
            // and they then pick which backed-up relation rows to read.
            var tabRelationIds = BBidKeywordRules.GetHaveTabsRulesTabs(dbKey, ruleIds);
            // The two conditions are joined with And: the relation ID must be in the looked-up
            // list, and the uuid must equal model.Backupuuid (an In over a one-element array). For
            // example, relation IDs {7, 9} and uuid u select only the rows of backup u whose
            // TabRelationID is 7 or 9.
            List<SqlWhere> relWheres = new List<SqlWhere>()
            {
                new SqlWhere()
                {
                    // The column name here is the enum member's name as text, unlike the uuid
                    // condition, which uses GetColumnString.
                    ColumnName=ColumnName.ETabRelation.TabRelationID.ToString(),
                    Search=SearchSign.In,
                    Value=tabRelationIds.ToArray()
                },
                new SqlWhere()
                {
                    ColumnName=MKTabBackup.GetColumnString(ColumnName.EKTabBackup.Backupuuid),
                    Connection=ConnectionSign.And,
                    Search=SearchSign.In,
                    Value=new string[] { model.Backupuuid }
                }
            };
            var cmd1 = GetBackupTabRelsCommon(connection, model, relWheres);
            List<MKTabRelationBackupDetail> rellist = new List<MKTabRelationBackupDetail>();
            GetDataReader(connection, cmd1, reader => {
                while (reader.Read())
                {

                    MKTabRelationBackupDetail _model = new MKTabRelationBackupDetail();
                    object ojb_Backupuuid = reader["Backupuuid"];
                    if (ojb_Backupuuid != DBNull.Value)
                    {
                        _model.SetBackupuuid((string)ojb_Backupuuid);
                    }
                    object ojb_TabRelationID = reader[MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.TabRelationID)];
                    if (ojb_TabRelationID != DBNull.Value)
                    {
                        // Same null checks and exact Int64 unboxing as the rule rows.
                        _model.SetTabRelationID((Int64)ojb_TabRelationID);
                    }
                    object ojb_TabID = reader[MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.TabID)];
                    if (ojb_TabID != DBNull.Value)
                    {
                        _model.SetTabID((Int64)ojb_TabID);
                    }
                    rellist.Add(_model);

                }
            });
            tabsBackupItem.TabRelations = rellist;
            //获取拥有的标签
            var tabIds = BTabRelation.GetTabIdsByTabRelations(dbKey, tabRelationIds);
            // tabIds were derived through BTabRelation from the same relation ID list, not from
            // the TabID values in rellist read above. They are combined with the uuid to filter
            // the tag backup rows.
            List<SqlWhere> tabWhere = new List<SqlWhere>()
            {
                new SqlWhere()
                {
                    ColumnName=ColumnName.ETabs.TabID.ToString(),
                    Search=SearchSign.In,
                    Value=tabIds.ToArray()
                },
                new SqlWhere()
                {
                    ColumnName=MKTabBackup.GetColumnString(ColumnName.EKTabBackup.Backupuuid),
                    Connection=ConnectionSign.And,
                    Search=SearchSign.In,
                    Value=new string[] { model.Backupuuid }
                }
            };
            var cmd2 = GetBackupTabsCommon(connection, model, tabWhere);
            List<MKTabBackupDetail> tablist = new List<MKTabBackupDetail>();
            GetDataReader(connection, cmd2, reader => {
                while (reader.Read())
                {

                    MKTabBackupDetail _model = new MKTabBackupDetail();
                    object ojb_Backupuuid = reader["Backupuuid"];
                    if (ojb_Backupuuid != DBNull.Value)
                    {
                        _model.SetBackupuuid((string)ojb_Backupuuid);
                    }
                    object ojb_TabID = reader[MKTabBackupDetailBase.GetColumnString(ColumnName.EKTabBackupDetail.TabID)];
                    if (ojb_TabID != DBNull.Value)
                    {
                        _model.SetTabID((Int64)ojb_TabID);
                    }
                    object ojb_TabName = reader[MKTabBackupDetailBase.GetColumnString(ColumnName.EKTabBackupDetail.TabName)];
                    if (ojb_TabName != DBNull.Value)
                    {
                        _model.SetTabName((string)ojb_TabName);
                    }
                    object ojb_TabColor = reader[MKTabBackupDetailBase.GetColumnString(ColumnName.EKTabBackupDetail.TabColor)];
                    if (ojb_TabColor != DBNull.Value)
                    {
                        _model.SetTabColor((string)ojb_TabColor);
                    }
                    object ojb_IDType = reader[MKTabBackupDetailBase.GetColumnString(ColumnName.EKTabBackupDetail.IDType)];
                    if (ojb_IDType != DBNull.Value)
                    {
                        // IDType is unboxed straight to the TabType enum, which succeeds only when
                        // the reader's boxed value has the enum's underlying type.
                        _model.SetIDType((Pro.Model.Enum.ShenmaEnum.TabType)ojb_IDType);
                    }
                    tablist.Add(_model);

                }
            });
            tabsBackupItem.Tabs = tablist;
            // The item always carries all three lists; a stage that matches nothing yields an
            // empty list, not null.
            return tabsBackupItem;
        }
     
    }
}
