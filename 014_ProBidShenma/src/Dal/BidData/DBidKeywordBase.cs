using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pro.BidSqlite;

using Pro.BidShenma.Model.BidData;

namespace Pro.BidShenma.Dal.BidData
{
    /// <summary>
    /// Data access for the BidKeyword table, layered on the shared SQLite manager. It only builds
    /// commands; running them is left to the caller, who supplies the connection.
    /// </summary>
    public class DBidKeywordBase : DBSqliteManager
    {
        #region --- 批量直接生成sql语句 ---
        /// <summary>
        /// 批量直接生成sql语句
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ICommand GetInsertBySplicingCommand(System.Data.Common.DbConnection connection, List<MBidKeyword> models, EInsertPattern pattern = EInsertPattern.IGNORE)
        {
            // This list is never filled, so the returned command always carries an empty parameter
            // array. All values travel inside the SQL text itself.
            var parameter = new List<System.Data.SQLite.SQLiteParameter>();
            StringBuilder sqlsb = new StringBuilder();//sql命令
            // The insert verb comes from the chosen pattern. IGNORE is the default, so rows that
            // clash with an existing key are skipped instead of failing the whole batch. The
            // prefix string has to end where "into" can follow directly.
            sqlsb.Append(MySQLTools.GetInsertPatternStr(pattern) + @"into [BidKeyword] (");
            // Column names come from the model's column mapping rather than literals, so a renamed
            // column stays in step with the rest of the model layer. Square brackets quote each
            // name, which lets names such as Order pass even though they match SQL keywords.
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.KeywordID) + @"]" + @",");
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
            // Initial and current prices are stored side by side for both PC and mobile. That way
            // the starting bid survives later price changes.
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
            // The header ends with "values" and a line break. Each model then adds one
            // parenthesised tuple, so a single statement carries the whole batch and runs in one
            // round trip.
            sqlsb.Append(@"[" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.TConv3Cost) + @"]" + @") values \r\n");
            // One tuple per model, in list order. A large list yields one very long statement, so
            // callers that batch by size should split the list before calling.
            foreach (var model in models)
            {
                // Every value is turned into SQL literal text by GetSplicingStr instead of being
                // bound as a parameter. How text is quoted and escaped, and how nulls and dates
                // are written, depends entirely on that helper.
                sqlsb.Append("(" + MySQLTools.GetSplicingStr(model.KeywordID) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.AccountID) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.PlanID) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.GroupID) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.Keyword) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.KRepeatTag) + @",");
                // Enum fields are cast to int, so the table stores the numeric value of each enum
                // member. Reordering or renumbering the members of these enums changes the meaning
                // of rows that are already stored.
                sqlsb.Append(MySQLTools.GetSplicingStr((int)model.Pause) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr((int)model.OnlineStatus) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.MobileQuality) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.PCQuality) + @",");
                // Match type is stored as its integer value, in the same way as Pause and
                // OnlineStatus.
                sqlsb.Append(MySQLTools.GetSplicingStr((int)model.MatchType) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.InitPCPrice) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.PCPrice) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.InitMobilePrice) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.MobilePrice) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.PriceChange) + @",");
                // The price ratio type is an enum stored as an integer. The ratio itself is
                // written as a plain number on the next line.
                sqlsb.Append(MySQLTools.GetSplicingStr((int)model.PriceRatioType) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.PriceRatio) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.RCost) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.RCpc) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.RClick) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.RImpression) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.RCtr) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.KeywordLength) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.AccountName) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.PlanName) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.GroupName) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.Visiturl) + @",");
                sqlsb.Append(MySQLTools.GetSplicingStr(model.Pinyin) + @",");
                // Create and update times go through the same splicing helper, so their text
                // format in the database is whatever that helper produces.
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
                // Each tuple ends with a closing parenthesis, a comma and a line break, ready for
                // the next tuple.
                sqlsb.Append(MySQLTools.GetSplicingStr(model.TConv3Cost) + @"),\r\n");
            }
            // Only the single last character is removed here.
            sqlsb.Remove(sqlsb.Length - 1, 1);// 多\r\n
            // The connection is handed over as given, and the command is not opened or executed
            // here. The caller owns the connection and decides on any transaction around the
            // batch.
            var command = new ICommand()
            {
                Connection = connection,
                SqlText = sqlsb.ToString(),
            };
            command.Parameters = parameter.ToArray();
            return command;
        }
        #endregion --- 批量直接生成sql语句 ---

    }
}
