/*
 * Builds and runs SQLite commands for the ReportDay table from an MReportDay model and from
 * caller-supplied conditions, sorts, grouping and limits. The Get*Command methods only assemble
 * SQL text and a matching SQLiteParameter array into an ICommand tied to the given connection, and
 * leave execution to the caller. GetList and ExecuteScalar assemble the same kind of select and
 * then run it through DBSqliteManager's inherited GetDataReader and ExecuteScalar. Column names
 * come from MReportDayBase.GetColumnString. The MySQLTools helpers append the where clause to the
 * shared MySqlString and parameter list passed by ref, and return the text for grouping, sorting
 * and limits. The insert writes every column of the model, while the update sets only the columns
 * whose Is* flag on the model is true.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidSogou.Model.BidData;
using Pro.BidSqlite;
using ColumnName = Pro.BidSogou.Model.BidData.ColumnName;
namespace Pro.BidSogou.Dal.BidData
{
    // 这些代码是机械性输出的 请不要修改
    /// <summary>
    /// 昨日消费数据    数据访问基类
    /// </summary>
    public class DReportDayBase : DBSqliteManager
    {
        /// <summary>
        /// Appends the select list used by GetList to sb. It writes a single star when no columns
        /// are given. Otherwise each enum value is followed by ' ,', and the enum value becomes
        /// text through string concatenation, which gives the enum member's name rather than the
        /// GetColumnString result. For example, {AccountID, RCost} appends ' AccountID , RCost ,'
        /// and then RemoveLast is applied.
        /// </summary>
        protected void getColumnsStr(ColumnName.EReportDay[] columns, MySqlString sb)
        {
            // Null and an empty array are treated alike, so a caller can leave out the params list
            // and get every column.
            if (columns == null || columns.Length == 0)
                sb.Append(" * ");
            else
            {
                // Columns are written in the order the caller passed them, and duplicates are
                // written again each time they appear.
                foreach (ColumnName.EReportDay column in columns)
                    sb.Append(" " + column + " ,");
                // The ' ,' passed to RemoveLast is the same text appended after each column, and
                // it targets the one after the last column so the list does not end with a
                // separator.
                sb.RemoveLast(" ,");
            }
        }

        /// <summary>
        /// 获取一个 Insert 的Command
        /// </summary>
        public virtual ICommand GetInsertCommand(DbConnection connection, MReportDay model)
        {
            // Builds one insert that covers every ReportDay column whatever the model's Is* flags
            // say, so a field the caller never set is written with whatever value its property
            // returns. Unlike GetUpdateCommand, it never returns a placeholder command.
            string sqlText = string.Empty;
            // Parameters are collected in a list and turned into an array only when the command is
            // built.
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
             // The bracketed column list and the values list must name the same columns in the
             // same order, and each '@' placeholder must have a parameter below with the same
             // GetColumnString name. Adding or removing a column means changing the column list,
             // the values list and the parameter list together.
             sqlText = "insert into [ReportDay]([" + MReportDayBase.GetColumnString(ColumnName.EReportDay.ReportDayuuid) +
            "],[" + MReportDayBase.GetColumnString(ColumnName.EReportDay.AccountID) +
            "],[" + MReportDayBase.GetColumnString(ColumnName.EReportDay.RType) +
            "],[" + MReportDayBase.GetColumnString(ColumnName.EReportDay.RDateTime) +
            "],[" + MReportDayBase.GetColumnString(ColumnName.EReportDay.PlanID) +
            "],[" + MReportDayBase.GetColumnString(ColumnName.EReportDay.GroupID) +
            "],[" + MReportDayBase.GetColumnString(ColumnName.EReportDay.KeywordID) +
            "],[" + MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaID) +
            "],[" + MReportDayBase.GetColumnString(ColumnName.EReportDay.RCost) +
            "],[" + MReportDayBase.GetColumnString(ColumnName.EReportDay.RCpc) +
            "],[" + MReportDayBase.GetColumnString(ColumnName.EReportDay.RClick) +
            "],[" + MReportDayBase.GetColumnString(ColumnName.EReportDay.RImpression) +
            "],[" + MReportDayBase.GetColumnString(ColumnName.EReportDay.RCtr) +
            "],[" + MReportDayBase.GetColumnString(ColumnName.EReportDay.AccountName) +
            "],[" + MReportDayBase.GetColumnString(ColumnName.EReportDay.PlanName) +
            "],[" + MReportDayBase.GetColumnString(ColumnName.EReportDay.GroupName) +
            "],[" + MReportDayBase.GetColumnString(ColumnName.EReportDay.KeywordName) +
            "],[" + MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaTitle) +
            "],[" + MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaDes1) +
            "],[" + MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaDes2) +
            "],[" + MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaVisitUrl) +
            "],[" + MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaShowUrl) +
            "],[" + MReportDayBase.GetColumnString(ColumnName.EReportDay.RCpm) +
            "],[" + MReportDayBase.GetColumnString(ColumnName.EReportDay.RConversion) +
            "],[" + MReportDayBase.GetColumnString(ColumnName.EReportDay.RPosition) +
            "],[" + MReportDayBase.GetColumnString(ColumnName.EReportDay.CreateTime) +
             "])values(@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.ReportDayuuid) +
            ",@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.AccountID) +
            ",@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.RType) +
            ",@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.RDateTime) +
            ",@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.PlanID) +
            ",@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.GroupID) +
            ",@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.KeywordID) +
            ",@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaID) +
            ",@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.RCost) +
            ",@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.RCpc) +
            ",@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.RClick) +
            ",@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.RImpression) +
            ",@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.RCtr) +
            ",@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.AccountName) +
            ",@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.PlanName) +
            ",@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.GroupName) +
            ",@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.KeywordName) +
            ",@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaTitle) +
            ",@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaDes1) +
            ",@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaDes2) +
            ",@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaVisitUrl) +
            ",@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaShowUrl) +
            ",@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.RCpm) +
            ",@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.RConversion) +
            ",@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.RPosition) +
            ",@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.CreateTime) + ")";
            // One parameter per placeholder, added in column order. Each parameter is named with
            // the column string without the '@' used in the SQL text, and its Value is taken
            // straight from the model property with no conversion.
            paramList.Add(new SQLiteParameter()
            {
                ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.ReportDayuuid),
                Value = model.ReportDayuuid
            }
            );
            paramList.Add(new SQLiteParameter()
            {
                ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.AccountID),
                Value = model.AccountID
            }
            );
            paramList.Add(new SQLiteParameter()
            {
                ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.RType),
                Value = model.RType
            }
            );
            paramList.Add(new SQLiteParameter()
            {
                ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.RDateTime),
                Value = model.RDateTime
            }
            );
            paramList.Add(new SQLiteParameter()
            {
                ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.PlanID),
                Value = model.PlanID
            }
            );
            paramList.Add(new SQLiteParameter()
            {
                ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.GroupID),
                Value = model.GroupID
            }
            );
            paramList.Add(new SQLiteParameter()
            {
                ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.KeywordID),
                Value = model.KeywordID
            }
            );
            paramList.Add(new SQLiteParameter()
            {
                ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaID),
                Value = model.IdeaID
            }
            );
            // The cost, click, impression, CTR and similar metric values are passed as the model
            // holds them; nothing here rounds or checks their range.
            paramList.Add(new SQLiteParameter()
            {
                ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.RCost),
                Value = model.RCost
            }
            );
            paramList.Add(new SQLiteParameter()
            {
                ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.RCpc),
                Value = model.RCpc
            }
            );
            paramList.Add(new SQLiteParameter()
            {
                ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.RClick),
                Value = model.RClick
            }
            );
            paramList.Add(new SQLiteParameter()
            {
                ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.RImpression),
                Value = model.RImpression
            }
            );
            paramList.Add(new SQLiteParameter()
            {
                ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.RCtr),
                Value = model.RCtr
            }
            );
            // Name and text fields are sent as the model holds them; a null string is set as a
            // null parameter value, and this method does not check it.
            paramList.Add(new SQLiteParameter()
            {
                ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.AccountName),
                Value = model.AccountName
            }
            );
            paramList.Add(new SQLiteParameter()
            {
                ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.PlanName),
                Value = model.PlanName
            }
            );
            paramList.Add(new SQLiteParameter()
            {
                ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.GroupName),
                Value = model.GroupName
            }
            );
            paramList.Add(new SQLiteParameter()
            {
                ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.KeywordName),
                Value = model.KeywordName
            }
            );
            paramList.Add(new SQLiteParameter()
            {
                ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaTitle),
                Value = model.IdeaTitle
            }
            );
            paramList.Add(new SQLiteParameter()
            {
                ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaDes1),
                Value = model.IdeaDes1
            }
            );
            paramList.Add(new SQLiteParameter()
            {
                ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaDes2),
                Value = model.IdeaDes2
            }
            );
            paramList.Add(new SQLiteParameter()
            {
                ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaVisitUrl),
                Value = model.IdeaVisitUrl
            }
            );
            paramList.Add(new SQLiteParameter()
            {
                ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaShowUrl),
                Value = model.IdeaShowUrl
            }
            );
            paramList.Add(new SQLiteParameter()
            {
                ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.RCpm),
                Value = model.RCpm
            }
            );
            paramList.Add(new SQLiteParameter()
            {
                ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.RConversion),
                Value = model.RConversion
            }
            );
            paramList.Add(new SQLiteParameter()
            {
                ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.RPosition),
                Value = model.RPosition
            }
            );
            // CreateTime comes from the model like every other column, so the caller must set it;
            // nothing here fills in the current time.
            paramList.Add(new SQLiteParameter()
            {
                ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.CreateTime),
                Value = model.CreateTime
            }
            );

            // The command is only built, not run. The connection is stored on it so that whoever
            // executes it uses that connection.
            return new ICommand()
                   {
                       Connection = connection,
                       SqlText = sqlText,
                       Parameters = paramList.ToArray()
                   };

        }


        /// <summary>
        /// 获取一个 Update 的Command
        /// </summary>
        public virtual ICommand GetUpdateCommand(DbConnection connection, MReportDay model, List<SqlWhere> wheres)
        {
            // The 2048 given to the constructor is the starting size for the update text, which
            // holds up to every settable column plus the conditions.
            MySqlString sqlText = new MySqlString(2048);
            // hasData turns true as soon as one Is* flag is set. It decides whether a real update
            // or a placeholder command is returned.
            bool hasData = false;
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();

            // Each following block adds ' column =@column ,' and a matching parameter only when
            // the model's Is* flag for that column is true, so a partially filled model updates
            // just the fields that were set. ReportDayuuid never appears in the set list; it is
            // used only as the default key in the where part.
            sqlText.Append("update [ReportDay] set ");
            // Example: a model whose only flags are IsRCost and IsRClick produces 'update
            // [ReportDay] set  c1 =@c1 , c2 =@c2 ,' with two parameters, where c1 and c2 are what
            // GetColumnString returns for RCost and RClick. The trailing separator is then handled
            // by RemoveLast.
            if (model.IsAccountID)
            {
                hasData = true;
                sqlText.Append(" " + MReportDayBase.GetColumnString(ColumnName.EReportDay.AccountID) +
                " =@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.AccountID) + " ,");
                paramList.Add(new SQLiteParameter()
                {
                    ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.AccountID),
                    Value = model.AccountID
                }
               );
            }
            // The blocks run in a fixed column order, so the order of the set list and of
            // paramList is always the same for the same flags, whatever order the model's fields
            // were assigned in.
            if (model.IsRType)
            {
                hasData = true;
                sqlText.Append(" " + MReportDayBase.GetColumnString(ColumnName.EReportDay.RType) +
                " =@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.RType) + " ,");
                paramList.Add(new SQLiteParameter()
                {
                    ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.RType),
                    Value = model.RType
                }
               );
            }
            if (model.IsRDateTime)
            {
                hasData = true;
                sqlText.Append(" " + MReportDayBase.GetColumnString(ColumnName.EReportDay.RDateTime) +
                " =@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.RDateTime) + " ,");
                paramList.Add(new SQLiteParameter()
                {
                    ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.RDateTime),
                    Value = model.RDateTime
                }
               );
            }
            if (model.IsPlanID)
            {
                hasData = true;
                sqlText.Append(" " + MReportDayBase.GetColumnString(ColumnName.EReportDay.PlanID) +
                " =@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.PlanID) + " ,");
                paramList.Add(new SQLiteParameter()
                {
                    ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.PlanID),
                    Value = model.PlanID
                }
               );
            }
            if (model.IsGroupID)
            {
                hasData = true;
                sqlText.Append(" " + MReportDayBase.GetColumnString(ColumnName.EReportDay.GroupID) +
                " =@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.GroupID) + " ,");
                paramList.Add(new SQLiteParameter()
                {
                    ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.GroupID),
                    Value = model.GroupID
                }
               );
            }
            if (model.IsKeywordID)
            {
                hasData = true;
                sqlText.Append(" " + MReportDayBase.GetColumnString(ColumnName.EReportDay.KeywordID) +
                " =@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.KeywordID) + " ,");
                paramList.Add(new SQLiteParameter()
                {
                    ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.KeywordID),
                    Value = model.KeywordID
                }
               );
            }
            if (model.IsIdeaID)
            {
                hasData = true;
                sqlText.Append(" " + MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaID) +
                " =@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaID) + " ,");
                paramList.Add(new SQLiteParameter()
                {
                    ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaID),
                    Value = model.IdeaID
                }
               );
            }
            // Numeric metrics are written with the same pattern as the IDs; the flag, not the
            // value, decides inclusion, so setting a flagged field to zero still writes zero.
            if (model.IsRCost)
            {
                hasData = true;
                sqlText.Append(" " + MReportDayBase.GetColumnString(ColumnName.EReportDay.RCost) +
                " =@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.RCost) + " ,");
                paramList.Add(new SQLiteParameter()
                {
                    ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.RCost),
                    Value = model.RCost
                }
               );
            }
            if (model.IsRCpc)
            {
                hasData = true;
                sqlText.Append(" " + MReportDayBase.GetColumnString(ColumnName.EReportDay.RCpc) +
                " =@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.RCpc) + " ,");
                paramList.Add(new SQLiteParameter()
                {
                    ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.RCpc),
                    Value = model.RCpc
                }
               );
            }
            if (model.IsRClick)
            {
                hasData = true;
                sqlText.Append(" " + MReportDayBase.GetColumnString(ColumnName.EReportDay.RClick) +
                " =@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.RClick) + " ,");
                paramList.Add(new SQLiteParameter()
                {
                    ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.RClick),
                    Value = model.RClick
                }
               );
            }
            if (model.IsRImpression)
            {
                hasData = true;
                sqlText.Append(" " + MReportDayBase.GetColumnString(ColumnName.EReportDay.RImpression) +
                " =@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.RImpression) + " ,");
                paramList.Add(new SQLiteParameter()
                {
                    ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.RImpression),
                    Value = model.RImpression
                }
               );
            }
            if (model.IsRCtr)
            {
                hasData = true;
                sqlText.Append(" " + MReportDayBase.GetColumnString(ColumnName.EReportDay.RCtr) +
                " =@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.RCtr) + " ,");
                paramList.Add(new SQLiteParameter()
                {
                    ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.RCtr),
                    Value = model.RCtr
                }
               );
            }
            if (model.IsAccountName)
            {
                hasData = true;
                sqlText.Append(" " + MReportDayBase.GetColumnString(ColumnName.EReportDay.AccountName) +
                " =@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.AccountName) + " ,");
                paramList.Add(new SQLiteParameter()
                {
                    ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.AccountName),
                    Value = model.AccountName
                }
               );
            }
            if (model.IsPlanName)
            {
                hasData = true;
                sqlText.Append(" " + MReportDayBase.GetColumnString(ColumnName.EReportDay.PlanName) +
                " =@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.PlanName) + " ,");
                paramList.Add(new SQLiteParameter()
                {
                    ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.PlanName),
                    Value = model.PlanName
                }
               );
            }
            if (model.IsGroupName)
            {
                hasData = true;
                sqlText.Append(" " + MReportDayBase.GetColumnString(ColumnName.EReportDay.GroupName) +
                " =@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.GroupName) + " ,");
                paramList.Add(new SQLiteParameter()
                {
                    ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.GroupName),
                    Value = model.GroupName
                }
               );
            }
            if (model.IsKeywordName)
            {
                hasData = true;
                sqlText.Append(" " + MReportDayBase.GetColumnString(ColumnName.EReportDay.KeywordName) +
                " =@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.KeywordName) + " ,");
                paramList.Add(new SQLiteParameter()
                {
                    ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.KeywordName),
                    Value = model.KeywordName
                }
               );
            }
            if (model.IsIdeaTitle)
            {
                hasData = true;
                sqlText.Append(" " + MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaTitle) +
                " =@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaTitle) + " ,");
                paramList.Add(new SQLiteParameter()
                {
                    ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaTitle),
                    Value = model.IdeaTitle
                }
               );
            }
            if (model.IsIdeaDes1)
            {
                hasData = true;
                sqlText.Append(" " + MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaDes1) +
                " =@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaDes1) + " ,");
                paramList.Add(new SQLiteParameter()
                {
                    ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaDes1),
                    Value = model.IdeaDes1
                }
               );
            }
            if (model.IsIdeaDes2)
            {
                hasData = true;
                sqlText.Append(" " + MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaDes2) +
                " =@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaDes2) + " ,");
                paramList.Add(new SQLiteParameter()
                {
                    ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaDes2),
                    Value = model.IdeaDes2
                }
               );
            }
            if (model.IsIdeaVisitUrl)
            {
                hasData = true;
                sqlText.Append(" " + MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaVisitUrl) +
                " =@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaVisitUrl) + " ,");
                paramList.Add(new SQLiteParameter()
                {
                    ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaVisitUrl),
                    Value = model.IdeaVisitUrl
                }
               );
            }
            if (model.IsIdeaShowUrl)
            {
                hasData = true;
                sqlText.Append(" " + MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaShowUrl) +
                " =@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaShowUrl) + " ,");
                paramList.Add(new SQLiteParameter()
                {
                    ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaShowUrl),
                    Value = model.IdeaShowUrl
                }
               );
            }
            if (model.IsRCpm)
            {
                hasData = true;
                sqlText.Append(" " + MReportDayBase.GetColumnString(ColumnName.EReportDay.RCpm) +
                " =@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.RCpm) + " ,");
                paramList.Add(new SQLiteParameter()
                {
                    ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.RCpm),
                    Value = model.RCpm
                }
               );
            }
            if (model.IsRConversion)
            {
                hasData = true;
                sqlText.Append(" " + MReportDayBase.GetColumnString(ColumnName.EReportDay.RConversion) +
                " =@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.RConversion) + " ,");
                paramList.Add(new SQLiteParameter()
                {
                    ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.RConversion),
                    Value = model.RConversion
                }
               );
            }
            if (model.IsRPosition)
            {
                hasData = true;
                sqlText.Append(" " + MReportDayBase.GetColumnString(ColumnName.EReportDay.RPosition) +
                " =@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.RPosition) + " ,");
                paramList.Add(new SQLiteParameter()
                {
                    ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.RPosition),
                    Value = model.RPosition
                }
               );
            }
            // CreateTime can be overwritten by an update just like the report fields when its flag
            // is set.
            if (model.IsCreateTime)
            {
                hasData = true;
                sqlText.Append(" " + MReportDayBase.GetColumnString(ColumnName.EReportDay.CreateTime) +
                " =@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.CreateTime) + " ,");
                paramList.Add(new SQLiteParameter()
                {
                    ParameterName = MReportDayBase.GetColumnString(ColumnName.EReportDay.CreateTime),
                    Value = model.CreateTime
                }
               );
            }
            // RemoveLast runs even when nothing was appended. In that case the text is thrown away
            // by the early return below, so the result does not matter.
            sqlText.RemoveLast(" ,");

            // With no flag set there is nothing to update. A command whose text is select '0' and
            // that has no parameters is returned instead, so the caller can execute it like any
            // other command without changing the table.
            if (!hasData)
            {
                return new ICommand()
                       {
                           Connection = connection,
                           SqlText = "select '0'"
                       };
            }
            // The where part follows the set list, so the set parameters come first in paramList
            // and the condition parameters after them.
            sqlText.Append(" where ");
            // A null wheres list means the row is matched on the model's ReportDayuuid, so that
            // value must be filled in even though no flag for it is checked. An empty, non-null
            // list is passed to MySQLTools.GetWhere like any other list.
            if (wheres == null)
            {
                sqlText.Append(" " + MReportDayBase.GetColumnString(ColumnName.EReportDay.ReportDayuuid) +
                   " =@" + MReportDayBase.GetColumnString(ColumnName.EReportDay.ReportDayuuid));
                paramList.Add(new SQLiteParameter()
                {
                    ParameterName = ColumnName.EReportDay.ReportDayuuid.ToString(),
                    Value = model.ReportDayuuid
                }
               );
            }
            else
            {
                // GetWhere appends the condition text and its parameters to the same buffer and
                // list through ref. Parameters it adds therefore share one array with the set
                // parameters, so it must not add a parameter name that a flagged column already
                // uses.
                MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            }
            // As with the insert, the command is returned unexecuted, and its parameter array is
            // fixed at this point.
            return new ICommand()
                   {
                       Connection = connection,
                       SqlText = sqlText.ToString(),
                       Parameters = paramList.ToArray()
                   };

        }

        /// <summary>
        /// 获取一个 Delete 的Command
        /// </summary>
        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            // Delete has no default key like the update's. The ' where ' keyword is always written
            // before GetWhere runs, so what a null or empty wheres list produces depends entirely
            // on GetWhere.
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append("delete from [ReportDay] where ");
            // Conditions and their parameters are appended through ref, which is the same way the
            // update and select builders get their where part.
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            // Nothing is executed here. The caller runs the returned command on the connection
            // stored in it.
            return new ICommand()
                   {
                       Connection = connection,
                       SqlText = sqlText.ToString(),
                       Parameters = paramList.ToArray()
                   };
        }




        /// <summary>
        /// 获取一个 Select 的Command
        /// </summary>
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            // The column argument is copied as given between 'select' and 'from', so it may be a
            // column list or an expression such as count(*). It is not mapped through
            // GetColumnString, so it must already be valid SQL for this table.
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();

            // ' where ' is always written, and the text GetWhere appends lands directly after it.
            sqlText.Append(" select " + column + " from [ReportDay] where ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            // Group, sort and limit are appended in this order after the conditions, each as the
            // text the helper returns.
            sqlText.Append(MySQLTools.GroupToString(@group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            return new ICommand()
                   {
                       Connection = connection,
                       SqlText = sqlText.ToString(),
                       Parameters = paramList.ToArray()
                   };
        }
        /// <summary>
        /// 获取一个 Select 的Command
        /// </summary>
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ColumnName.EReportDay[] columns)
        {
            // This overload maps each enum value through MReportDayBase.GetColumnString, unlike
            // getColumnsStr, which concatenates the enum values directly.
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();

            sqlText.Append(" select ");
            // No columns means every column, the same rule GetList uses when it decides which
            // fields to read back.
            if (columns == null || columns.Length == 0)
                sqlText.Append(" * ");
            else
            {
                foreach (ColumnName.EReportDay column in columns)
                    sqlText.Append(" " + MReportDayBase.GetColumnString(column) + " ,");
                // The same ' ,' appended after each column is passed to RemoveLast, targeting the
                // final one.
                sqlText.RemoveLast(" ,");
            }

            // The tail matches the string overload: conditions first, then the group, sort and
            // limit text in that order.
            sqlText.Append(" from [ReportDay] where ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            sqlText.Append(MySQLTools.GroupToString(@group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            return new ICommand()
                   {
                       Connection = connection,
                       SqlText = sqlText.ToString(),
                       Parameters = paramList.ToArray()
                   };
        }



        /// <summary>
        /// 查询并返回List
        /// </summary>
        public List<MReportDay> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ColumnName.EReportDay[] columns)
        {
            // Builds a select like GetSelectCommand's enum overload but takes the column list from
            // getColumnsStr. It then runs the select and maps each returned row into a new
            // MReportDay.
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();

            sqlText.Append(" select ");


            // getColumnsStr writes either a star or the requested columns into the same buffer, so
            // this line must come after ' select ' and before ' from '.
            getColumnsStr(columns, sqlText);


            // From here on the text is built exactly as in the select builders: where clause, then
            // group, sort and limit.
            sqlText.Append(" from [ReportDay] where ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            sqlText.Append(MySQLTools.GroupToString(@group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));

            // dicBools tells the row loop which columns were selected, so the loop reads only
            // those names from the reader. Every enum member gets an entry before the requested
            // ones are marked, so later lookups by any member always find a key.
            Dictionary<ColumnName.EReportDay, bool> dicBools = new Dictionary<ColumnName.EReportDay, bool>();
            foreach (ColumnName.EReportDay name in System.Enum.GetValues(typeof(ColumnName.EReportDay)))
            {
                // With no column list every entry is true, matching the star select. Otherwise
                // every entry starts false. For example, columns = {AccountID, RCost} leaves only
                // those two true, and every other field of each model keeps its MReportDay
                // default.
                dicBools[name] = columns == null || columns.Length == 0;
            }
            // An empty array skips nothing here, because every entry is already true from the loop
            // above.
            if (columns != null)
            {
                foreach (ColumnName.EReportDay name in columns)
                {
                    // Duplicate entries in columns just set the same key to true again.
                    dicBools[name] = true;
                }
            }

            // Filled only inside the reader callback below. If the query returns no rows, an empty
            // list is returned, never null.
            List<MReportDay> list = new List<MReportDay>();
            // GetDataReader receives the command and a callback, and rows are read only inside
            // that callback. The list is returned after GetDataReader returns, holding whatever
            // rows the callback added by then.
            GetDataReader(connection, new ICommand()
            {
                Connection = connection,
                SqlText = sqlText.ToString(),
                Parameters = paramList.ToArray()
            }, reader =>
            {
                // Each row yields one new model, so the list holds the models in the order the
                // reader returns the rows.
                while (reader.Read())
                {
                    MReportDay model = new MReportDay();
                    object obj = null;
                    // Each block reads one column by its GetColumnString name and skips DBNull, so
                    // the setter is not called for a NULL value and the field keeps its default.
                    // The value is unboxed with a direct cast, which needs exactly the boxed type
                    // named (string, Int64, Double or DateTime); any other boxed type throws
                    // InvalidCastException and ends the read.
                    if (dicBools[ColumnName.EReportDay.ReportDayuuid])
                    {
                        obj = reader[MReportDayBase.GetColumnString(ColumnName.EReportDay.ReportDayuuid)];
                        if (obj != DBNull.Value)
                            model.SetReportDayuuid((string)obj);
                    }
                    if (dicBools[ColumnName.EReportDay.AccountID])
                    {
                        // IDs and counts are cast to Int64, so the reader must hand them back as
                        // 64-bit integers.
                        obj = reader[MReportDayBase.GetColumnString(ColumnName.EReportDay.AccountID)];
                        if (obj != DBNull.Value)
                            model.SetAccountID((Int64)obj);
                    }
                    if (dicBools[ColumnName.EReportDay.RType])
                    {
                        obj = reader[MReportDayBase.GetColumnString(ColumnName.EReportDay.RType)];
                        if (obj != DBNull.Value)
                            model.SetRType((Int64)obj);
                    }
                    if (dicBools[ColumnName.EReportDay.RDateTime])
                    {
                        // RDateTime is cast to DateTime, so the value the reader returns for this
                        // column must already be a boxed DateTime rather than text or a number.
                        obj = reader[MReportDayBase.GetColumnString(ColumnName.EReportDay.RDateTime)];
                        if (obj != DBNull.Value)
                            model.SetRDateTime((DateTime)obj);
                    }
                    if (dicBools[ColumnName.EReportDay.PlanID])
                    {
                        obj = reader[MReportDayBase.GetColumnString(ColumnName.EReportDay.PlanID)];
                        if (obj != DBNull.Value)
                            model.SetPlanID((Int64)obj);
                    }
                    if (dicBools[ColumnName.EReportDay.GroupID])
                    {
                        obj = reader[MReportDayBase.GetColumnString(ColumnName.EReportDay.GroupID)];
                        if (obj != DBNull.Value)
                            model.SetGroupID((Int64)obj);
                    }
                    if (dicBools[ColumnName.EReportDay.KeywordID])
                    {
                        obj = reader[MReportDayBase.GetColumnString(ColumnName.EReportDay.KeywordID)];
                        if (obj != DBNull.Value)
                            model.SetKeywordID((Int64)obj);
                    }
                    if (dicBools[ColumnName.EReportDay.IdeaID])
                    {
                        obj = reader[MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaID)];
                        if (obj != DBNull.Value)
                            model.SetIdeaID((Int64)obj);
                    }
                    if (dicBools[ColumnName.EReportDay.RCost])
                    {
                        // Cost and the other rate-like metrics are cast to Double, so the reader
                        // must return them as double values, not as integers.
                        obj = reader[MReportDayBase.GetColumnString(ColumnName.EReportDay.RCost)];
                        if (obj != DBNull.Value)
                            model.SetRCost((Double)obj);
                    }
                    if (dicBools[ColumnName.EReportDay.RCpc])
                    {
                        obj = reader[MReportDayBase.GetColumnString(ColumnName.EReportDay.RCpc)];
                        if (obj != DBNull.Value)
                            model.SetRCpc((Double)obj);
                    }
                    if (dicBools[ColumnName.EReportDay.RClick])
                    {
                        obj = reader[MReportDayBase.GetColumnString(ColumnName.EReportDay.RClick)];
                        if (obj != DBNull.Value)
                            model.SetRClick((Int64)obj);
                    }
                    if (dicBools[ColumnName.EReportDay.RImpression])
                    {
                        obj = reader[MReportDayBase.GetColumnString(ColumnName.EReportDay.RImpression)];
                        if (obj != DBNull.Value)
                            model.SetRImpression((Int64)obj);
                    }
                    if (dicBools[ColumnName.EReportDay.RCtr])
                    {
                        obj = reader[MReportDayBase.GetColumnString(ColumnName.EReportDay.RCtr)];
                        if (obj != DBNull.Value)
                            model.SetRCtr((Double)obj);
                    }
                    if (dicBools[ColumnName.EReportDay.AccountName])
                    {
                        obj = reader[MReportDayBase.GetColumnString(ColumnName.EReportDay.AccountName)];
                        if (obj != DBNull.Value)
                            model.SetAccountName((string)obj);
                    }
                    if (dicBools[ColumnName.EReportDay.PlanName])
                    {
                        obj = reader[MReportDayBase.GetColumnString(ColumnName.EReportDay.PlanName)];
                        if (obj != DBNull.Value)
                            model.SetPlanName((string)obj);
                    }
                    if (dicBools[ColumnName.EReportDay.GroupName])
                    {
                        obj = reader[MReportDayBase.GetColumnString(ColumnName.EReportDay.GroupName)];
                        if (obj != DBNull.Value)
                            model.SetGroupName((string)obj);
                    }
                    if (dicBools[ColumnName.EReportDay.KeywordName])
                    {
                        obj = reader[MReportDayBase.GetColumnString(ColumnName.EReportDay.KeywordName)];
                        if (obj != DBNull.Value)
                            model.SetKeywordName((string)obj);
                    }
                    if (dicBools[ColumnName.EReportDay.IdeaTitle])
                    {
                        obj = reader[MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaTitle)];
                        if (obj != DBNull.Value)
                            model.SetIdeaTitle((string)obj);
                    }
                    if (dicBools[ColumnName.EReportDay.IdeaDes1])
                    {
                        obj = reader[MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaDes1)];
                        if (obj != DBNull.Value)
                            model.SetIdeaDes1((string)obj);
                    }
                    if (dicBools[ColumnName.EReportDay.IdeaDes2])
                    {
                        obj = reader[MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaDes2)];
                        if (obj != DBNull.Value)
                            model.SetIdeaDes2((string)obj);
                    }
                    if (dicBools[ColumnName.EReportDay.IdeaVisitUrl])
                    {
                        obj = reader[MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaVisitUrl)];
                        if (obj != DBNull.Value)
                            model.SetIdeaVisitUrl((string)obj);
                    }
                    if (dicBools[ColumnName.EReportDay.IdeaShowUrl])
                    {
                        obj = reader[MReportDayBase.GetColumnString(ColumnName.EReportDay.IdeaShowUrl)];
                        if (obj != DBNull.Value)
                            model.SetIdeaShowUrl((string)obj);
                    }
                    if (dicBools[ColumnName.EReportDay.RCpm])
                    {
                        obj = reader[MReportDayBase.GetColumnString(ColumnName.EReportDay.RCpm)];
                        if (obj != DBNull.Value)
                            model.SetRCpm((Double)obj);
                    }
                    if (dicBools[ColumnName.EReportDay.RConversion])
                    {
                        obj = reader[MReportDayBase.GetColumnString(ColumnName.EReportDay.RConversion)];
                        if (obj != DBNull.Value)
                            model.SetRConversion((Int64)obj);
                    }
                    if (dicBools[ColumnName.EReportDay.RPosition])
                    {
                        obj = reader[MReportDayBase.GetColumnString(ColumnName.EReportDay.RPosition)];
                        if (obj != DBNull.Value)
                            model.SetRPosition((Double)obj);
                    }
                    if (dicBools[ColumnName.EReportDay.CreateTime])
                    {
                        obj = reader[MReportDayBase.GetColumnString(ColumnName.EReportDay.CreateTime)];
                        if (obj != DBNull.Value)
                            model.SetCreateTime((DateTime)obj);
                    }
                    // The model is added even if every selected column was NULL, so a row always
                    // produces an entry.
                    list.Add(model);
                }
            });
            // Returned after the reader callback has run; the models hold only the columns that
            // were selected.
            return list;
        }
        /// <summary>
        /// ExecuteScalar调用
        /// </summary>
        public object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string sarchvalue)
        {
            // Builds a select around the caller's sarchvalue text, which is placed as given, for
            // example count(*) or an aggregate over one column. The command is then passed to the
            // inherited ExecuteScalar, and its result is returned unchanged as an object.
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();

            sqlText.Append(" select ");

            // sarchvalue goes into the SQL unmapped, so it must already be valid column or
            // expression text.
            sqlText.Append(sarchvalue);

            sqlText.Append(" from [ReportDay] where ");
            // Conditions, grouping, sorting and limits are added exactly as in GetList, so both
            // methods filter the same way for the same arguments.
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            sqlText.Append(MySQLTools.GroupToString(@group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));



            // base. sends the call to DBSqliteManager's overload that takes an ICommand, rather
            // than back to this method, which has the same name.
            return base.ExecuteScalar(connection, new ICommand()
            {
                Connection = connection,
                SqlText = sqlText.ToString(),
                Parameters = paramList.ToArray()
            });
        }

    }
}
