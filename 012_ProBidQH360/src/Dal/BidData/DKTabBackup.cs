/*
 * Builds SQLite commands that copy the live tab data (keyword rule tabs, tab relations and tabs)
 * into backup tables under one backup id, and commands that read those backup tables back. The
 * insert builders only return commands for a caller to run. GetTempDetail runs the three read
 * commands itself, in a fixed order on one connection, because each later filter is built from the
 * ids the earlier step produced: keyword ids lead to tab relation ids, which lead to tab ids.
 * Every builder binds the model's Backupuuid as a parameter and passes the SQL text and parameter
 * list to GetWhere so the caller's conditions can extend them.
 */
using ColumnName = Pro.BidQH360.Model.BidData.ColumnName;
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.BidSqlite;
using Pro.BidQH360.Model.BidData;
using System.Data.SQLite;
using System.Data.Common;
using Pro.Bidding.SQLite;
using System.Windows;
using Pro.BidQH360.AccountManager.Backup;
using Pro.BidQH360.Bll.BidData;

namespace Pro.BidQH360.Dal.BidData
{
    public class DKTabBackup : DKTabBackupBase
    {

        /// <summary>
        /// 获取插入一个标签方案的表的方案明细相关的数据
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public virtual ICommand GetInsertTabRuleCommandDetails(DbConnection connection, MKTabBackup model, List<SqlWhere> wheres)
        {
            // INSERT ... SELECT matches columns by position, so the INSERT column list and the
            // SELECT list must stay in the same order. The first selected value is the bound
            // @Backupuuid, which stamps every copied row with the same backup id.
            MySqlString sbSql = new MySqlString();
            sbSql.Append(@"INSERT INTO mskeywordruletabsbackup (");
            sbSql.Append(@"Backupuuid,");
            sbSql.Append(@"KeywordID,");
            sbSql.Append(@"Tabs)");
            sbSql.Append(@"SELECT ");
            sbSql.Append(@"@Backupuuid,");
            sbSql.Append(@"KeywordID,");
            sbSql.Append(@"Tabs ");
            // WHERE 1=1 keeps the statement valid when nothing else is appended, and gives later
            // conditions a WHERE clause to extend.
            sbSql.Append(@"FROM keywordruletabs WHERE 1=1 ");

            List<SQLiteParameter> parameterList = new List<SQLiteParameter>();
            // The parameter name is derived from the Backupuuid column name and has to resolve to
            // the @Backupuuid placeholder above. model.Backupuuid is the id shared by every row
            // this backup writes.
            parameterList.Add(new SQLiteParameter { ParameterName = MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.Backupuuid), Value = model.Backupuuid });

            // GetWhere takes both the SQL text and the parameter list by ref, so conditions from
            // wheres and the parameters they need are added together.
            MySQLTools.GetWhere(wheres, ref sbSql, ref parameterList);

            // The command is only assembled here, not executed; the caller runs it on the
            // connection it carries.
            ICommand _cmd = new ICommand()
            {
                Connection = connection,
                SqlText = sbSql.ToString(),
                Parameters = parameterList.ToArray()
            };
            return _cmd;
        }

        /// <summary>
        /// 获取插入一个标签方案的表的标签关系明细相关的数据
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public virtual ICommand GetInsertTabRelsCommands(DbConnection connection, MKTabBackup model, List<SqlWhere> wheres)
        {
            // Uses the same INSERT ... SELECT pattern as the rule copy, here moving TabRelationID
            // and TabID rows from tabrelation into tabrelationsbackup under the same backup id.
            MySqlString sbSql = new MySqlString();
            sbSql.Append(@"INSERT INTO tabrelationsbackup (");
            sbSql.Append(@"Backupuuid,");
            sbSql.Append(@"TabRelationID,");
            sbSql.Append(@"TabID)");
            sbSql.Append(@"SELECT ");
            sbSql.Append(@"@Backupuuid,");
            sbSql.Append(@"TabRelationID,");
            sbSql.Append(@"TabID ");
            sbSql.Append(@"FROM tabrelation WHERE 1=1");

            List<SQLiteParameter> parameterList = new List<SQLiteParameter>();
            parameterList.Add(new SQLiteParameter { ParameterName = MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.Backupuuid), Value = model.Backupuuid });

            MySQLTools.GetWhere(wheres, ref sbSql, ref parameterList);

            ICommand _cmd = new ICommand()
            {
                Connection = connection,
                SqlText = sbSql.ToString(),
                Parameters = parameterList.ToArray()
            };
            return _cmd;
        }

        /// <summary>
        /// 获取插入一个标签方案的表的标签明细相关的数据
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public virtual ICommand GetInsertBackupTabsCommands(DbConnection connection, MKTabBackup model, List<SqlWhere> wheres)
        {
            // Copies tab definitions (id, name, colour and IDType) from tabs into tabsbackup. The
            // five columns must again appear in the same order in both lists.
            MySqlString sbSql = new MySqlString();
            sbSql.Append(@"INSERT INTO tabsbackup (");
            sbSql.Append(@"Backupuuid,");
            sbSql.Append(@"TabID,");
            sbSql.Append(@"TabName,");
            sbSql.Append(@"TabColor,");
            sbSql.Append(@"IDType)");
            sbSql.Append(@"SELECT ");
            sbSql.Append(@"@Backupuuid,");
            sbSql.Append(@"TabID,");
            sbSql.Append(@"TabName,");
            sbSql.Append(@"TabColor,");
            sbSql.Append(@"IDType ");
            sbSql.Append(@"FROM tabs WHERE 1=1");

            List<SQLiteParameter> parameterList = new List<SQLiteParameter>();
            parameterList.Add(new SQLiteParameter { ParameterName = MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.Backupuuid), Value = model.Backupuuid });

            MySQLTools.GetWhere(wheres, ref sbSql, ref parameterList);

            ICommand _cmd = new ICommand()
            {
                Connection = connection,
                SqlText = sbSql.ToString(),
                Parameters = parameterList.ToArray()
            };
            return _cmd;
        }

        /// <summary>
        /// 获取备份方案的关键词和标签id关系【通用】
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public virtual ICommand GetBackupRulesCommon(DbConnection connection, MKTabBackup model, List<SqlWhere> wheres)
        {
            // Reads rule backup rows. PlanName and GroupName are returned as constant empty text
            // instead of being read from the table.
            MySqlString sbSql = new MySqlString();
            sbSql.Append(@"SELECT ");
            sbSql.Append(@"Backupuuid,");
            sbSql.Append(@"KeywordID,");
            sbSql.Append(@"Keyword,");
            sbSql.Append(@"Tabs,");
            sbSql.Append(@"'' as PlanName,");
            sbSql.Append(@"'' as GroupName ");
            sbSql.Append(@"FROM mskeywordruletabsbackup WHERE 1=1");

            List<SQLiteParameter> parameterList = new List<SQLiteParameter>();
            parameterList.Add(new SQLiteParameter { ParameterName = MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.Backupuuid), Value = model.Backupuuid });

            MySQLTools.GetWhere(wheres, ref sbSql, ref parameterList);

            ICommand _cmd = new ICommand()
            {
                Connection = connection,
                SqlText = sbSql.ToString(),
                Parameters = parameterList.ToArray()
            };
            return _cmd;
        }

        /// <summary>
        /// 获取备份方案的标签关系【通用】
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public virtual ICommand GetBackupTabRelsCommon(DbConnection connection, MKTabBackup model, List<SqlWhere> wheres)
        {
            // Reads tab relation backup rows. GetTempDetail narrows this query with a
            // TabRelationID In condition.
            MySqlString sbSql = new MySqlString();
            sbSql.Append(@"SELECT ");
            sbSql.Append(@"Backupuuid,");
            sbSql.Append(@"TabRelationID,");
            sbSql.Append(@"TabID ");
            sbSql.Append(@"FROM tabrelationsbackup WHERE 1=1");

            List<SQLiteParameter> parameterList = new List<SQLiteParameter>();
            parameterList.Add(new SQLiteParameter { ParameterName = MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.Backupuuid), Value = model.Backupuuid });

            MySQLTools.GetWhere(wheres, ref sbSql, ref parameterList);

            ICommand _cmd = new ICommand()
            {
                Connection = connection,
                SqlText = sbSql.ToString(),
                Parameters = parameterList.ToArray()
            };
            return _cmd;
        }

        /// <summary>
        /// 获取备份方案的标签
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public virtual ICommand GetBackupTabsCommon(DbConnection connection, MKTabBackup model, List<SqlWhere> wheres)
        {
            // Reads tab backup rows. GetTempDetail narrows this query with a TabID In condition.
            MySqlString sbSql = new MySqlString();
            sbSql.Append(@"SELECT ");
            sbSql.Append(@"Backupuuid,");
            sbSql.Append(@"TabID,");
            sbSql.Append(@"TabName,");
            sbSql.Append(@"TabColor,");
            sbSql.Append(@"IDType ");
            sbSql.Append(@"FROM tabsbackup WHERE 1=1");

            List<SQLiteParameter> parameterList = new List<SQLiteParameter>();
            parameterList.Add(new SQLiteParameter { ParameterName = MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.Backupuuid), Value = model.Backupuuid });

            MySQLTools.GetWhere(wheres, ref sbSql, ref parameterList);

            ICommand _cmd = new ICommand()
            {
                Connection = connection,
                SqlText = sbSql.ToString(),
                Parameters = parameterList.ToArray()
            };
            return _cmd;
        }

        /// <summary>
        /// 获取临时数据【通用】
        /// </summary>
        /// <returns></returns>
        public TabsBackupItem GetTempDetail(DBKey dbKey, MKTabBackup model, List<SqlWhere> wheres)
        {
            // Loads three linked sets of backup rows into one TabsBackupItem: rule rows filtered
            // by wheres, then the relation rows and the tab rows reached from those rules. The
            // steps must run in this order because each filter is built from the previous step's
            // ids. All three reads share one connection obtained from ManagerConnection for dbKey.
            DbConnection cnn = ManagerConnection.GetSQLiteConnection(dbKey);
            TabsBackupItem itm = new TabsBackupItem();
            ICommand rules = GetBackupRulesCommon(cnn, model, wheres);
            List<MKTabRuleBackupDetail> list = new List<MKTabRuleBackupDetail>();
            // GetDataReader hands the reader to this callback. Each row becomes one
            // MKTabRuleBackupDetail; a DBNull column skips its setter, so the model keeps its
            // default for that field.
            this.GetDataReader(cnn, rules, delegate(DbDataReader reader)
            {
                while (reader.Read())
                {
                    MKTabRuleBackupDetail _model = new MKTabRuleBackupDetail();
                    object obj = null;
                    obj = reader[MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.Backupuuid)];
                    if (obj != DBNull.Value) _model.SetBackupuuid((string)obj);
                    obj = reader[MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.KeywordID)];
                    // This cast is an unbox, so it only succeeds when the reader returns a boxed
                    // Int64 for the column.
                    if (obj != DBNull.Value) _model.SetKeywordID((long)obj);
                    obj = reader[MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.Keyword)];
                    if (obj != DBNull.Value) _model.SetKeyword((string)obj);
                    obj = reader[MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.Tabs)];
                    if (obj != DBNull.Value) _model.SetTabs((long)obj);
                    list.Add(_model);
                }
            });
            itm.RulesBackupDetails = list;

            // Keyword ids are collected in row order, with duplicates kept, from the rule rows
            // just read.
            List<long> keywordIds = new List<long>();
            foreach (var item in list)
            {
                keywordIds.Add(item.KeywordID);
            }
            //获得存在标签关系的标签关系id
            List<long> hasRelsTabsIds = BBidKeywordRules.GetHaveTabsRulesTabs(dbKey, keywordIds);
            //根据这些标签关系id获得出关系字符串不为空的标签id
            List<SqlWhere> relWheres = new List<SqlWhere>(){
                new SqlWhere(){
                    // This In condition limits the relation backup rows to the ids returned by
                    // GetHaveTabsRulesTabs. The caller's wheres apply only to the rule query, not
                    // to this one or to the tab query.
                    ColumnName = ColumnName.ETabRelation.TabRelationID.ToString(),
                    Search = SearchSign.In,
                    Value = hasRelsTabsIds.ToArray()
                }
            };

            // The same model supplies Backupuuid again, so all three reads bind the same backup
            // id.
            ICommand tabRelss = GetBackupTabRelsCommon(cnn, model, relWheres);
            List<MKTabRelationBackupDetail> reList = new List<MKTabRelationBackupDetail>();
            this.GetDataReader(cnn, tabRelss, delegate(DbDataReader reader)
            {
                while (reader.Read())
                {
                    MKTabRelationBackupDetail _model = new MKTabRelationBackupDetail();
                    object obj = null;
                    obj = reader[MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.Backupuuid)];
                    if (obj != DBNull.Value) _model.SetBackupuuid((string)obj);
                    obj = reader[MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.TabRelationID)];
                    if (obj != DBNull.Value) _model.SetTabRelationID((long)obj);
                    obj = reader[MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.TabID)];
                    if (obj != DBNull.Value) _model.SetTabID((long)obj);
                    reList.Add(_model);
                }
            });
            itm.TabRelations = reList;

            // Tab ids are fetched through BTabRelation from the same relation ids. They are not
            // taken from the reList rows just read.
            List<long> tabsIds = BTabRelation.GetTabIdsByTabRelations(dbKey, hasRelsTabsIds);
            List<SqlWhere> TabWheres = new List<SqlWhere>(){
                new SqlWhere(){
                    ColumnName = ColumnName.ETabs.TabID.ToString(),
                    Search = SearchSign.In,
                    Value = tabsIds.ToArray()
                }
            };

            ICommand tabs = GetBackupTabsCommon(cnn, model, TabWheres);
            List<MKTabBackupDetail> tabList = new List<MKTabBackupDetail>();
            this.GetDataReader(cnn, tabs, delegate(DbDataReader reader)
            {
                while (reader.Read())
                {
                    MKTabBackupDetail _model = new MKTabBackupDetail();
                    object obj = null;
                    obj = reader[MKTabBackupDetailBase.GetColumnString(ColumnName.EKTabBackupDetail.Backupuuid)];
                    if (obj != DBNull.Value) _model.SetBackupuuid((string)obj);
                    obj = reader[MKTabBackupDetailBase.GetColumnString(ColumnName.EKTabBackupDetail.TabID)];
                    if (obj != DBNull.Value) _model.SetTabID((long)obj);
                    obj = reader[MKTabBackupDetailBase.GetColumnString(ColumnName.EKTabBackupDetail.TabName)];
                    if (obj != DBNull.Value) _model.SetTabName((string)obj);
                    obj = reader[MKTabBackupDetailBase.GetColumnString(ColumnName.EKTabBackupDetail.TabColor)];
                    if (obj != DBNull.Value) _model.SetTabColor((string)obj);
                    obj = reader[MKTabBackupDetailBase.GetColumnString(ColumnName.EKTabBackupDetail.IDType)];
                    // IDType is unboxed directly to TabType, so the boxed value's type must match
                    // the enum's underlying type.
                    if (obj != DBNull.Value) _model.SetIDType((Enum.QH360Enum.TabType)obj);
                    tabList.Add(_model);
                }
            });
            itm.Tabs = tabList;
            // An item is returned in every case. When nothing matches, its three lists are empty
            // rather than null, because each list is created before it is filled.
            return itm;
        }
    }
}
