/*
 * Builds a single multi-row SQLite insert statement for the BidKeyword table from a list of
 * keyword models, writing every value directly into the SQL text. The column list is built once
 * from column-name lookups keyed by EBidKeyword. Each model in the list then appends one
 * parenthesised value tuple in the same 91-column order. The trailing comma left by the last tuple
 * is trimmed. The finished text is paired with the given connection in an ICommand, which is
 * returned without being executed. Columns and values are matched only by position, so the header
 * and the loop must always be edited together.
 */
using System.Text;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data.Common;
using System.IO;

using Pro.BidSqlite;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidQH360.Model.BidData;

namespace Pro.BidQH360.Dal.BidData
{
    public partial class DBidKeywordBase : DBSqliteManager
    {

		#region 数据插入指令

		#region - 拼接指令 -

		#region [Method] Method


		#region ♣ GetInsertBySplicingCommand

		/// <summary>
		/// 数据模型列表

		/// 根据数据模型列表集合获取新增操作指令,
		/// 批插入效率更高,
		/// 时间长度取决于模型数量,
		/// 连接对象必须为非空并且状态开启的,
		/// 经过字符串拼接的插入指令,
		/// Sqlite插入字段不支持SQL函数等因素

		/// （插入模型）
		/// </summary>
		/// <param name="connection">DbConnection 对象</param>
		/// <param name="models">模型列表</param>
		/// <returns>ICommand</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ICommand GetInsertBySplicingCommand(DbConnection connection, List<MBidKeyword> models, EInsertPattern pattern = EInsertPattern.Null)
		{
			List<SQLiteParameter> parms = new List<SQLiteParameter>();

			///构建指令
			StringBuilder sbCmdText = new StringBuilder();

			///指令头部
			sbCmdText.Append(MySQLTools.GetInsertPatternStr(pattern) + " INTO BidKeyword ");
			///插入字段
			sbCmdText.Append("(" + MBidKeywordBase.GetColumnString(EBidKeyword.KeywordID) + ",");
			// Each column after the first is written as a leading space, the name and a trailing
			// comma; KeywordID, on the line above, also opens the parenthesis. A name's position
			// in this list is its only link to its value in the loop below. Adding, removing or
			// moving a column here needs the same change at the matching place among the value
			// lines, or every later value lands in the wrong column.
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.AccountID) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.PlanID) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.GroupID) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.Keyword) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.KRepeatTag) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.Pause) + ",");
			// OnlineStatus is cast to int when its value is spliced below, while
			// MobileOnlineStatus is passed without a cast. The two columns therefore get their
			// text from whichever GetSplicingStr overload matches each one's type.
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.OnlineStatus) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.MobileOnlineStatus) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.MobileQuality) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.PCQuality) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.MatchType) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.InitPCPrice) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.PCPrice) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.InitMobilePrice) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.MobilePrice) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.PriceChange) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.PriceRatioType) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.PriceRatio) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.RCost) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.RCpc) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.RClick) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.RImpression) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.RCtr) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.KeywordLength) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.AccountName) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.PlanName) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.GroupName) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.Visiturl) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.Pinyin) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.CreateTime) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.UpdateTime) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.MobileVisiturl) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.Conv) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.ConvCost) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.Conversation) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.SumConversation) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.Customer) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.SumCustomer) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.Message) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.SumMessage) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.ConversationCost) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.SumConversationCost) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.CustomerCost) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.SumCustomerCost) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.MessageCost) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.SumMessageCost) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.Itr) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.Car) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.Wsr) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.AvgRank) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.ClickWx) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.ClickBtnWx) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.CopyWx) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.OpenWx) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.ScanWx) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.Submit) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.Phone) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.Download) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.Register) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.Login) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.Dialogue) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.Cart) + ",");
			// Order is the only column name wrapped in double quotes. ORDER is an SQL keyword, and
			// SQLite reads a double-quoted token as an identifier. Without the quotes, the column
			// list would not parse at this point.
			sbCmdText.Append(" \"" + MBidKeywordBase.GetColumnString(EBidKeyword.Order) + "\",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.Payment) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.Signup) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.Activity) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.TConv1) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.TConv2) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.TConv3) + ",");
			// The cost columns from ClickWxCost to TConv3Cost repeat the order of the count
			// columns from ClickWx to TConv3 above. Keep the two runs aligned when adding a new
			// metric, and mirror the same pairing in the value lines.
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.ClickWxCost) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.ClickBtnWxCost) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.CopyWxCost) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.OpenWxCost) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.ScanWxCost) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.SubmitCost) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.PhoneCost) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.DownloadCost) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.RegisterCost) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.LoginCost) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.DialogueCost) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.CartCost) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.OrderCost) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.PaymentCost) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.SignupCost) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.ActivityCost) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.TConv1Cost) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.TConv2Cost) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.TConv3Cost) + ",");
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.Tabs) + ",");
			// The last column ends with a closing parenthesis instead of a comma, so the header
			// needs no trimming. In total, 91 columns are listed, from KeywordID through TabNum.
			sbCmdText.Append(" " + MBidKeywordBase.GetColumnString(EBidKeyword.TabNum) + ")");
			///values(拼接开始)
			sbCmdText.Append(" values ");
			// Each model adds exactly one tuple, in list order, so the statement grows with the
			// model count. Two models give two comma-separated tuples after the values keyword. A
			// null list throws NullReferenceException when the foreach starts, before any tuple is
			// written.
			foreach (MBidKeyword model in models)
			{
				// Every value is turned into literal SQL text by MySQLTools.GetSplicingStr. How
				// strings, numbers and times are quoted or formatted therefore depends entirely on
				// that helper, not on this method. The opening parenthesis here starts the tuple
				// that the last value line closes.
				sbCmdText.Append("(" + MySQLTools.GetSplicingStr(model.KeywordID) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.AccountID) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.PlanID) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.GroupID) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.Keyword) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.KRepeatTag) + ",");
				// Pause, OnlineStatus, MatchType and PriceRatioType are cast to int before
				// splicing. Each of these columns is written from the integer value rather than
				// from whatever text the helper would produce for the uncast type.
				sbCmdText.Append(MySQLTools.GetSplicingStr((int)model.Pause) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr((int)model.OnlineStatus) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.MobileOnlineStatus) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.MobileQuality) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.PCQuality) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr((int)model.MatchType) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.InitPCPrice) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.PCPrice) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.InitMobilePrice) + ",");
				// Prices are written as two pairs, initial and current PC price, then initial and
				// current mobile price. Each is its own literal, in the same order as the header
				// lists InitPCPrice, PCPrice, InitMobilePrice and MobilePrice.
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.MobilePrice) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.PriceChange) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr((int)model.PriceRatioType) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.PriceRatio) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.RCost) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.RCpc) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.RClick) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.RImpression) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.RCtr) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.KeywordLength) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.AccountName) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.PlanName) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.GroupName) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.Visiturl) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.Pinyin) + ",");
				// CreateTime and UpdateTime come straight from the model. The statement sets no
				// timestamps of its own, so the rows get whatever times the models hold when this
				// method runs.
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.CreateTime) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.UpdateTime) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.MobileVisiturl) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.Conv) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.ConvCost) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.Conversation) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.SumConversation) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.Customer) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.SumCustomer) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.Message) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.SumMessage) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.ConversationCost) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.SumConversationCost) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.CustomerCost) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.SumCustomerCost) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.MessageCost) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.SumMessageCost) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.Itr) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.Car) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.Wsr) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.AvgRank) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.ClickWx) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.ClickBtnWx) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.CopyWx) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.OpenWx) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.ScanWx) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.Submit) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.Phone) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.Download) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.Register) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.Login) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.Dialogue) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.Cart) + ",");
				// The Order value needs no double quotes, only the column name above does, because
				// this position holds a spliced literal rather than an identifier.
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.Order) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.Payment) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.Signup) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.Activity) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.TConv1) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.TConv2) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.TConv3) + ",");
				// The cost values from ClickWxCost onward match the header's second metric run one
				// for one. A value added to the count run must also get its cost value here if the
				// header gains both columns.
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.ClickWxCost) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.ClickBtnWxCost) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.CopyWxCost) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.OpenWxCost) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.ScanWxCost) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.SubmitCost) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.PhoneCost) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.DownloadCost) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.RegisterCost) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.LoginCost) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.DialogueCost) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.CartCost) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.OrderCost) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.PaymentCost) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.SignupCost) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.ActivityCost) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.TConv1Cost) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.TConv2Cost) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.TConv3Cost) + ",");
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.Tabs) + ",");
				// Every tuple, including the last, ends with a closing parenthesis followed by a
				// comma. That is why exactly one character is removed after the loop. With one
				// model, the text ends in "TabNum) values (…)," and the trim leaves "TabNum)
				// values (…)". With three models, only the comma after the third tuple is removed.
				sbCmdText.Append(MySQLTools.GetSplicingStr(model.TabNum) + "),");
			}
			///values(拼接结束)
			sbCmdText.Remove(sbCmdText.Length - 1, 1);///剔除最后一个多余的逗号

			///获取ICommand对象
			ICommand cmd = new ICommand() { Connection = connection, SqlText = sbCmdText.ToString() };
			cmd.Parameters = parms.ToArray();

			// The command is only assembled here. It carries the connection exactly as passed in.
			// This method does not open the connection, check its state or run the text, so the
			// summary's requirement of a non-null, open connection applies wherever the returned
			// command is executed.
			return cmd;

		}
		#endregion

		#endregion

		#endregion

		#endregion

    }
}
