/*
 * Builds SQLite commands for the BidKeyword table and reads its rows back into MBidKeyword lists.
 * Inserts come in two forms: one multi-row statement whose values are spliced straight into the
 * SQL text, and one single-row statement that binds every value as a named SQLiteParameter.
 * Select, delete and scalar queries share one select builder, which adds where, group, sort and
 * limit clauses through MySQLTools helpers. GetList chooses the column list, records the chosen
 * columns in the DicBools field, and then hands the reader and result list to ProcessData, so that
 * field must be set before each read.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using Pro.BidSqlite;

using Pro.BidShenma.Model.BidData;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Dal.BidData
{
    public partial class DBidKeywordBase : DBSqliteManager
    {
        #region --- 批量直接生成sql语句 ---
        /// <summary>
        /// 批量直接生成sql语句
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ICommand GetInsertBySplicingCommand(System.Data.Common.DbConnection connection, List<MBidKeyword> models, EInsertPattern pattern = EInsertPattern.IGNORE)
        {
            // Returns one INSERT statement that covers every model in the list. The column list is
            // written once, then one parenthesised tuple follows for each model, each tuple ending
            // with a comma and CRLF. Values are not bound as parameters: the text
            // MySQLTools.GetSplicingStr returns for each value becomes part of the SQL, so the
            // statement is only as well-formed as that helper's output for every value type passed
            // to it. The command is built but never executed here.
            var parameter = new List<System.Data.SQLite.SQLiteParameter>();
            // The whole statement accumulates in this one builder. Each model adds a full tuple of
            // 88 values, so the text grows linearly with the list length and is held in memory in
            // full before the command is created.
            StringBuilder sqlsb = new StringBuilder();//sql命令
            // The insert verb comes from MySQLTools.GetInsertPatternStr for the requested pattern,
            // IGNORE when the caller passes none, and "into [BidKeyword] (" is appended directly
            // after it, so that helper's result must carry its own trailing space. The table name
            // is a literal here, while the other builders in this class use MBidKeyword.TableName,
            // so renaming the table means changing both places.
            sqlsb.Append(MySQLTools.GetInsertPatternStr(pattern) + @"into [BidKeyword] (");
            // Each column name comes from its enum member through MBidKeywordBase.GetColumnString
            // and is wrapped in square brackets, which SQLite accepts as identifier quoting. Every
            // name except the last is followed by a comma.
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.KeywordID) + @"]" + @",");
            // The sequence of names written here, from KeywordID to TConv3Cost, fixes the position
            // of every value below. Adding, removing or moving one column means making the same
            // change in the tuple loop, or the values shift into the wrong columns.
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.AccountID) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PlanID) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.GroupID) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Keyword) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.KRepeatTag) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Pause) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.OnlineStatus) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.MobileQuality) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PCQuality) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.MatchType) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.InitPCPrice) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PCPrice) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.InitMobilePrice) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.MobilePrice) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PriceChange) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PriceRatioType) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PriceRatio) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.RCost) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.RCpc) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.RClick) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.RImpression) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.RCtr) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.KeywordLength) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.AccountName) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PlanName) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.GroupName) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Visiturl) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Pinyin) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.CreateTime) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.UpdateTime) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.MobileVisiturl) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Conv) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ConvCost) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Conversation) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SumConversation) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Customer) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SumCustomer) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Message) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SumMessage) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ConversationCost) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SumConversationCost) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.CustomerCost) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SumCustomerCost) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.MessageCost) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SumMessageCost) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Itr) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Car) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Wsr) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.AvgRank) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ClickWx) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ClickBtnWx) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.CopyWx) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.OpenWx) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ScanWx) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Submit) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Phone) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Download) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Register) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Login) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Dialogue) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Cart) + @"]" + @",");
            // Order is a reserved word in SQL; the square brackets are what let it stand as a
            // column name in this list without a syntax error.
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Order) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Payment) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Signup) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Activity) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.TConv1) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.TConv2) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.TConv3) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ClickWxCost) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ClickBtnWxCost) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.CopyWxCost) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.OpenWxCost) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ScanWxCost) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SubmitCost) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PhoneCost) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.DownloadCost) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.RegisterCost) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.LoginCost) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.DialogueCost) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.CartCost) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.OrderCost) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PaymentCost) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SignupCost) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ActivityCost) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.TConv1Cost) + @"]" + @",");
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.TConv2Cost) + @"]" + @",");
            // The last column closes the list with ") values" and a CRLF instead of a comma. At
            // this point 88 column names have been written, and every tuple below must supply
            // exactly 88 values in the same order.
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.TConv3Cost) + @"]" + ") values \r\n");
            // Each model adds exactly one tuple. A null element in the list throws a
            // NullReferenceException on its first property read, aborting the build before any
            // command exists.
            foreach (var model in models)
            {
                // The tuple opens with "(" before KeywordID. SQLite matches these values to the
                // column list by position, not by name, so any change in count or order against
                // the list above either fails the statement or stores values in the wrong columns.
                sqlsb.Append("(" + MySQLTools.GetSplicingStr(model.KeywordID) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.AccountID) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.PlanID) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.GroupID) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.Keyword) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.KRepeatTag) + @",");
                // Pause is cast to int before splicing, so the column receives the member's
                // numeric value rather than its name. OnlineStatus, MatchType and PriceRatioType
                // below are handled the same way, so renumbering any of their members changes what
                // gets stored.
                sqlsb.Append(MySQLTools.GetSplicingStr((int)model.Pause) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr((int)model.OnlineStatus) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.MobileQuality) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.PCQuality) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr((int)model.MatchType) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.InitPCPrice) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.PCPrice) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.InitMobilePrice) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.MobilePrice) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.PriceChange) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr((int)model.PriceRatioType) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.PriceRatio) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.RCost) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.RCpc) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.RClick) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.RImpression) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.RCtr) + @",");
                // KeywordLength is written exactly as the model holds it; nothing here recomputes
                // it from Keyword.
                sqlsb.Append(MySQLTools.GetSplicingStr(model.KeywordLength) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.AccountName) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.PlanName) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.GroupName) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.Visiturl) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.Pinyin) + @",");
                // CreateTime and UpdateTime pass through the same helper as every other value, so
                // the stored form of the times is whatever text GetSplicingStr produces for their
                // type.
                sqlsb.Append(MySQLTools.GetSplicingStr(model.CreateTime) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.UpdateTime) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.MobileVisiturl) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.Conv) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.ConvCost) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.Conversation) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.SumConversation) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.Customer) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.SumCustomer) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.Message) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.SumMessage) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.ConversationCost) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.SumConversationCost) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.CustomerCost) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.SumCustomerCost) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.MessageCost) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.SumMessageCost) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.Itr) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.Car) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.Wsr) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.AvgRank) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.ClickWx) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.ClickBtnWx) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.CopyWx) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.OpenWx) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.ScanWx) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.Submit) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.Phone) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.Download) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.Register) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.Login) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.Dialogue) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.Cart) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.Order) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.Payment) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.Signup) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.Activity) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.TConv1) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.TConv2) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.TConv3) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.ClickWxCost) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.ClickBtnWxCost) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.CopyWxCost) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.OpenWxCost) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.ScanWxCost) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.SubmitCost) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.PhoneCost) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.DownloadCost) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.RegisterCost) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.LoginCost) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.DialogueCost) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.CartCost) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.OrderCost) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.PaymentCost) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.SignupCost) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.ActivityCost) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.TConv1Cost) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.TConv2Cost) + @",");
                // The last value closes the tuple with ")," and CRLF, three characters that the
                // Remove call below strips from the final tuple only. For example, two models give
                // "(...),\r\n(...),\r\n", which becomes "(...),\r\n(...)" after trimming.
                sqlsb.Append(MySQLTools.GetSplicingStr(model.TConv3Cost) + "),\r\n");
            }
            // The last tuple's trailing ",\r\n" is removed.
            sqlsb.Remove(sqlsb.Length - 3, 3);// 多,\r\n
            // The command pairs the connection it will run on with the finished text. Nothing is
            // executed here, so the caller decides when the insert runs.
            var command = new ICommand()
            {
                Connection = connection,
                SqlText = sqlsb.ToString(),
            };
            command.Parameters = parameter.ToArray();
            return command;
        }
        #endregion --- 批量直接生成sql语句 ---

        #region --- 增删查 ---
        /// <summary>
        /// The columns the current read selected; ProcessData reads only those.
        /// </summary>
        protected Dictionary<ColumnName.EBidKeyword, bool> DicBools;

        /// <summary>
        /// Reads the rows matching the filters and returns them in a new list that is never null,
        /// though ProcessData decides what gets appended. Passing no columns, or null, selects
        /// every column. Otherwise only the named columns are selected and flagged as present, so
        /// ProcessData is expected to read just those from the reader.
        /// </summary>
        public List<MBidKeyword> GetList(System.Data.Common.DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ColumnName.EBidKeyword[] columns)
        {
            // names becomes the select-list text that GetSelectCommand places between Select and
            // from.
            StringBuilder names = new StringBuilder();
            // A null array and an empty one are treated alike. Because columns is a params array,
            // calling GetList with no trailing arguments passes an empty array, so both cases mean
            // all columns.
            bool all = columns == null || columns.Length == 0;
            // With specific columns, each is bracketed and followed by a comma, then
            // names.Length-- drops the final comma. For example, KeywordID and Keyword give
            // "[a],[b]", where a and b are the names GetColumnString returns. A column listed
            // twice appears twice in the select list.
            if (all) names.Append("*");
            else { foreach (ColumnName.EBidKeyword c in columns) names.Append("[" + MBidKeywordBase.GetColumnString(c) + "],"); names.Length--; }
            // This map holds one flag per column, so a lookup by any EBidKeyword member finds an
            // entry during the read, whichever columns were selected.
            Dictionary<ColumnName.EBidKeyword, bool> dicBools = new Dictionary<ColumnName.EBidKeyword, bool>();
            // Every member of EBidKeyword starts at the value of all: true when all columns are
            // selected, false otherwise. The indexer overwrites rather than adds, so filling the
            // map can never throw on a repeated key.
            foreach (ColumnName.EBidKeyword c in System.Enum.GetValues(typeof(ColumnName.EBidKeyword))) dicBools[c] = all;
            // Only the requested columns are switched on. Repeating a column is harmless, because
            // setting the same flag to true again changes nothing.
            if (!all) foreach (ColumnName.EBidKeyword c in columns) dicBools[c] = true;
            // The list is created before the read so the callback can append to it; the same
            // instance is returned afterwards.
            List<MBidKeyword> list = new List<MBidKeyword>();
            // The select is built from the same filters plus the column text. GetDataReader runs
            // it and calls the delegate with the reader, so the flags and the list are used only
            // within that callback.
            GetDataReader(connection, GetSelectCommand(connection, wheres, sorts, group, limit, names.ToString()), delegate (System.Data.Common.DbDataReader reader)
            {
                // ProcessData receives only the reader and the list, so it learns which columns
                // this query selected through the instance field, set right before the call. The
                // flags stay in the field after GetList returns, until the next GetList replaces
                // them.
                DicBools = dicBools;
                // ProcessData is handed the reader and the list to fill. Anything it appends is
                // what GetList returns.
                ProcessData(reader, list);
            });
            return list;
        }

        /// <summary>
        /// Builds a single-row INSERT that binds every value as a parameter instead of writing it
        /// into the SQL text. Each column line does three things in step: it appends the bracketed
        /// name, appends the matching placeholder, and adds a SQLiteParameter holding the model's
        /// value. The name list, placeholder list and parameter list therefore always stay the same
        /// length and in the same order.
        /// </summary>
        public virtual ICommand GetInsertCommand(DbConnection connection, MBidKeyword model)
        {
            // The parameters are named with the bare column name, while the placeholders written
            // into the SQL carry the "@" prefix.
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            // names collects the column list and values collects the placeholder list. Every entry
            // in both ends with a comma, and the comma after the last entry is trimmed when the
            // statement is assembled.
            StringBuilder names = new StringBuilder(), values = new StringBuilder();
            // For this first line, with a column name k: names gains "[k],", values gains "@k,",
            // and plist gains a parameter named k holding model.KeywordID. Every following line
            // repeats the same pattern for one column.
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.KeywordID) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.KeywordID) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.KeywordID), model.KeywordID));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.AccountID) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.AccountID) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.AccountID), model.AccountID));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.PlanID) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.PlanID) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.PlanID), model.PlanID));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.GroupID) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.GroupID) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.GroupID), model.GroupID));
            // Strings travel as parameter values and are not parsed as SQL, so quotes or brackets
            // inside the keyword text need no escaping here.
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Keyword) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Keyword) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Keyword), model.Keyword));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.KRepeatTag) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.KRepeatTag) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.KRepeatTag), model.KRepeatTag));
            // As in the spliced insert, Pause is cast to int so the parameter carries a number.
            // OnlineStatus, MatchType and PriceRatioType get the same cast below.
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Pause) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Pause) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Pause), (int)model.Pause));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.OnlineStatus) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.OnlineStatus) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.OnlineStatus), (int)model.OnlineStatus));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.MobileQuality) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.MobileQuality) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.MobileQuality), model.MobileQuality));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.PCQuality) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.PCQuality) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.PCQuality), model.PCQuality));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.MatchType) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.MatchType) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.MatchType), (int)model.MatchType));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.InitPCPrice) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.InitPCPrice) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.InitPCPrice), model.InitPCPrice));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.PCPrice) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.PCPrice) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.PCPrice), model.PCPrice));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.InitMobilePrice) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.InitMobilePrice) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.InitMobilePrice), model.InitMobilePrice));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.MobilePrice) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.MobilePrice) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.MobilePrice), model.MobilePrice));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.PriceChange) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.PriceChange) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.PriceChange), model.PriceChange));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.PriceRatioType) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.PriceRatioType) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.PriceRatioType), (int)model.PriceRatioType));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.PriceRatio) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.PriceRatio) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.PriceRatio), model.PriceRatio));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.RCost) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.RCost) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.RCost), model.RCost));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.RCpc) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.RCpc) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.RCpc), model.RCpc));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.RClick) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.RClick) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.RClick), model.RClick));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.RImpression) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.RImpression) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.RImpression), model.RImpression));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.RCtr) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.RCtr) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.RCtr), model.RCtr));
            // KeywordLength is bound exactly as the model holds it; it is not derived from Keyword
            // here.
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.KeywordLength) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.KeywordLength) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.KeywordLength), model.KeywordLength));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.AccountName) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.AccountName) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.AccountName), model.AccountName));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.PlanName) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.PlanName) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.PlanName), model.PlanName));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.GroupName) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.GroupName) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.GroupName), model.GroupName));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Visiturl) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Visiturl) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Visiturl), model.Visiturl));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Pinyin) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Pinyin) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Pinyin), model.Pinyin));
            // The times are passed to SQLiteParameter as their own type, so the System.Data.SQLite
            // provider decides how they are stored.
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.CreateTime) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.CreateTime) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.CreateTime), model.CreateTime));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.UpdateTime) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.UpdateTime) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.UpdateTime), model.UpdateTime));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.MobileVisiturl) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.MobileVisiturl) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.MobileVisiturl), model.MobileVisiturl));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Conv) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Conv) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Conv), model.Conv));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.ConvCost) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.ConvCost) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.ConvCost), model.ConvCost));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Conversation) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Conversation) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Conversation), model.Conversation));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.SumConversation) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.SumConversation) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.SumConversation), model.SumConversation));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Customer) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Customer) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Customer), model.Customer));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.SumCustomer) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.SumCustomer) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.SumCustomer), model.SumCustomer));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Message) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Message) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Message), model.Message));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.SumMessage) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.SumMessage) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.SumMessage), model.SumMessage));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.ConversationCost) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.ConversationCost) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.ConversationCost), model.ConversationCost));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.SumConversationCost) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.SumConversationCost) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.SumConversationCost), model.SumConversationCost));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.CustomerCost) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.CustomerCost) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.CustomerCost), model.CustomerCost));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.SumCustomerCost) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.SumCustomerCost) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.SumCustomerCost), model.SumCustomerCost));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.MessageCost) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.MessageCost) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.MessageCost), model.MessageCost));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.SumMessageCost) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.SumMessageCost) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.SumMessageCost), model.SumMessageCost));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Itr) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Itr) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Itr), model.Itr));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Car) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Car) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Car), model.Car));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Wsr) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Wsr) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Wsr), model.Wsr));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.AvgRank) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.AvgRank) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.AvgRank), model.AvgRank));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.ClickWx) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.ClickWx) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.ClickWx), model.ClickWx));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.ClickBtnWx) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.ClickBtnWx) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.ClickBtnWx), model.ClickBtnWx));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.CopyWx) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.CopyWx) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.CopyWx), model.CopyWx));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.OpenWx) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.OpenWx) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.OpenWx), model.OpenWx));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.ScanWx) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.ScanWx) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.ScanWx), model.ScanWx));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Submit) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Submit) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Submit), model.Submit));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Phone) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Phone) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Phone), model.Phone));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Download) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Download) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Download), model.Download));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Register) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Register) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Register), model.Register));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Login) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Login) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Login), model.Login));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Dialogue) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Dialogue) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Dialogue), model.Dialogue));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Cart) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Cart) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Cart), model.Cart));
            // Order is bracketed in the column list because it is a SQL keyword.
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Order) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Order) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Order), model.Order));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Payment) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Payment) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Payment), model.Payment));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Signup) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Signup) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Signup), model.Signup));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Activity) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Activity) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.Activity), model.Activity));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.TConv1) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.TConv1) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.TConv1), model.TConv1));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.TConv2) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.TConv2) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.TConv2), model.TConv2));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.TConv3) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.TConv3) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.TConv3), model.TConv3));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.ClickWxCost) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.ClickWxCost) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.ClickWxCost), model.ClickWxCost));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.ClickBtnWxCost) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.ClickBtnWxCost) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.ClickBtnWxCost), model.ClickBtnWxCost));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.CopyWxCost) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.CopyWxCost) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.CopyWxCost), model.CopyWxCost));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.OpenWxCost) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.OpenWxCost) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.OpenWxCost), model.OpenWxCost));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.ScanWxCost) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.ScanWxCost) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.ScanWxCost), model.ScanWxCost));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.SubmitCost) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.SubmitCost) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.SubmitCost), model.SubmitCost));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.PhoneCost) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.PhoneCost) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.PhoneCost), model.PhoneCost));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.DownloadCost) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.DownloadCost) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.DownloadCost), model.DownloadCost));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.RegisterCost) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.RegisterCost) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.RegisterCost), model.RegisterCost));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.LoginCost) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.LoginCost) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.LoginCost), model.LoginCost));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.DialogueCost) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.DialogueCost) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.DialogueCost), model.DialogueCost));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.CartCost) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.CartCost) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.CartCost), model.CartCost));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.OrderCost) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.OrderCost) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.OrderCost), model.OrderCost));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.PaymentCost) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.PaymentCost) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.PaymentCost), model.PaymentCost));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.SignupCost) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.SignupCost) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.SignupCost), model.SignupCost));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.ActivityCost) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.ActivityCost) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.ActivityCost), model.ActivityCost));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.TConv1Cost) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.TConv1Cost) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.TConv1Cost), model.TConv1Cost));
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.TConv2Cost) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.TConv2Cost) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.TConv2Cost), model.TConv2Cost));
            // The last column also ends with a comma, so no line is special. A column can be added
            // or moved by editing one line, as long as the TrimEnd calls below stay.
            names.Append("[" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.TConv3Cost) + "],"); values.Append("@" + MBidKeyword.GetColumnString(ColumnName.EBidKeyword.TConv3Cost) + ","); plist.Add(new SQLiteParameter(MBidKeyword.GetColumnString(ColumnName.EBidKeyword.TConv3Cost), model.TConv3Cost));
            // TrimEnd(',') strips the trailing comma from each list, giving for example "Insert
            // Into [T]([a],[b]) Values(@a,@b);". The statement has no conflict clause, so SQLite's
            // default handling for a plain INSERT applies when a row conflicts with a table
            // constraint.
            string sql = "Insert Into [" + MBidKeyword.TableName + "](" + names.ToString().TrimEnd(',') + ") Values(" + values.ToString().TrimEnd(',') + ");";
            // The connection, text and parameters are returned together as one command. Nothing
            // runs until the caller executes it.
            return new ICommand() { Connection = connection, SqlText = sql, Parameters = plist.ToArray() };
        }

        /// <summary>
        /// Builds a DELETE for the table whose row filter comes entirely from wheres. The command
        /// is returned without being executed.
        /// </summary>
        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            // MySqlString accumulates the statement. It and plist are passed by ref to GetWhere,
            // which appends the clause text and any parameters that clause needs.
            MySqlString commandText = new MySqlString();
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            commandText.Append("Delete From [" + MBidKeyword.TableName + "]");
            // Which rows the statement targets when wheres is null or empty depends on what
            // GetWhere appends in that case; nothing in this method checks it.
            MySQLTools.GetWhere(wheres, ref commandText, ref plist);
            return new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() };
        }

        /// <summary>
        /// This select builder is shared by GetList and ExecuteScalar. The column argument is
        /// inserted verbatim between Select and from, so it can be "*", a bracketed list of names
        /// or an expression.
        /// </summary>
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            MySqlString commandText = new MySqlString();
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            // The select list and table name come first; every clause added below is appended
            // after the table name.
            commandText.Append("Select " + column + " from [" + MBidKeyword.TableName + "]");
            // The where clause is appended first, and its parameters are collected into plist,
            // which becomes the command's parameter array.
            MySQLTools.GetWhere(wheres, ref commandText, ref plist);
            // The clauses follow the order SQLite requires in a SELECT: WHERE, then GROUP BY, then
            // ORDER BY. Each helper returns the clause text for its argument, and appending them
            // in any other order would produce a statement SQLite rejects.
            commandText.Append(MySQLTools.GroupToString(group)); commandText.Append(MySQLTools.SortToString(sorts));
            // LIMIT must be the last clause of a SELECT, so it is appended after the sort.
            commandText.Append(MySQLTools.LimitToString(limit));
            // The command carries the text and the parameters GetWhere produced, so every
            // placeholder in the where clause has its bound value.
            return new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() };
        }

        /// <summary>
        /// Builds a select whose column text is searchvalue, using the same filters, grouping, sort
        /// and limit as GetList, and passes it to the base class to run as a scalar query.
        /// searchvalue is placed into the SQL exactly as given, so it can be an aggregate
        /// expression.
        /// </summary>
        public object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string searchvalue)
        {
            // The base. prefix calls the inherited overload that takes a connection and a command,
            // not this method; the statement is built by GetSelectCommand on the same connection.
            return base.ExecuteScalar(connection, GetSelectCommand(connection, wheres, sorts, group, limit, searchvalue));
        }
        #endregion

    }
}
