/*
 * Loads rows of the BidKeyword table into MBidKeyword objects, reading only the columns the caller
 * asks for. GetObjects first turns the requested EBidKeyword members into one true or false flag
 * per column. It then walks the columns in one fixed sequence to build the SELECT list, appends
 * the caller's filter, sort and row cap, and runs the text through the Database object inherited
 * from DBSqliteManager. For each returned row, the same flags decide which fields are taken from
 * the reader and passed to the model's setters, which keeps the SELECT list and the read step in
 * step. Fields that come back as NULL are skipped, so their setters are not called.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;

namespace Pro.BidQH360.Dal.BidData{
	public partial class DBidKeywordBase:Pro.BidSqlite.DBSqliteManager{
		#region CRUD Methods

		/// <summary>
		/// strWhere and strOrder are raw SQL fragments without their keywords, because this method
		/// adds " WHERE " and " ORDER BY " itself. A null or empty value leaves that clause out.
		/// intTop becomes a LIMIT only when it is above zero. Columns picks the fields to load, and
		/// an empty array means every column. Columns must not be null, because its Length is read
		/// before anything else. The result is always a new list, which is empty when no row
		/// matches.
		/// </summary>
		public List<Pro.BidQH360.Model.BidData.MBidKeyword> GetObjects(string strWhere,int intTop,string strOrder,Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword[] Columns)
		{
			// The list is created before the query runs, so a query that returns no rows yields an
			// empty list rather than null.
			List<Pro.BidQH360.Model.BidData.MBidKeyword>list=new List<Pro.BidQH360.Model.BidData.MBidKeyword>();
			// All is the full column set from GetAll. It serves both as the default selection and
			// as the key set for the flag dictionary below.
			List<Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword>All=Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.GetAll();
			// An empty array is widened to every column. For example, new EBidKeyword[0] selects
			// every member GetAll returns, and SELECT then lists each of them in the fixed order
			// of the checks below.
			if(Columns.Length==0){
				Columns=All.ToArray();
			}
			// DicBools records, for each column, whether it is loaded. The read loop later uses
			// the indexer rather than TryGetValue, so every member tested there must already have
			// a key, or the lookup throws KeyNotFoundException.
			Dictionary<Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword,bool>DicBools=new Dictionary<Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword, bool>();
			// Seeding every column from GetAll with false gives each one a key. This lets the read
			// loop index the dictionary without a missing-key failure for columns the caller did
			// not request.
			foreach(var Field in All){
				DicBools[Field]=false;
			}
			// Requested columns are switched on. A column listed twice is only set to true again,
			// so it still appears once in SELECT and is read once. The order of the caller's array
			// has no effect on the result.
			foreach(var Field in Columns){
				DicBools[Field]=true;
			}
			// ListSelectValue collects column names in the order of the checks below, and that
			// order becomes the SELECT list whatever order the caller used. For example, Columns
			// {PCPrice, KeywordID} gives "SELECT KeywordID,PCPrice".
			var ListSelectValue=new List<string>();
			// A column is added only when it has a key and its flag is true. The name added is
			// plain text, so it must match both the table's column name and the name the read step
			// looks up through GetColumnString.
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.KeywordID, out var KeywordID) && KeywordID){
				ListSelectValue.Add("KeywordID");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.AccountID, out var AccountID) && AccountID){
				ListSelectValue.Add("AccountID");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.PlanID, out var PlanID) && PlanID){
				ListSelectValue.Add("PlanID");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.GroupID, out var GroupID) && GroupID){
				ListSelectValue.Add("GroupID");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Keyword, out var Keyword) && Keyword){
				ListSelectValue.Add("Keyword");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.KRepeatTag, out var KRepeatTag) && KRepeatTag){
				ListSelectValue.Add("KRepeatTag");
			}
			// Status columns such as Pause, OnlineStatus and MobileOnlineStatus are selected by
			// name like any other column. Converting them to enum values happens only in the read
			// step.
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Pause, out var Pause) && Pause){
				ListSelectValue.Add("Pause");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.OnlineStatus, out var OnlineStatus) && OnlineStatus){
				ListSelectValue.Add("OnlineStatus");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.MobileOnlineStatus, out var MobileOnlineStatus) && MobileOnlineStatus){
				ListSelectValue.Add("MobileOnlineStatus");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.MobileQuality, out var MobileQuality) && MobileQuality){
				ListSelectValue.Add("MobileQuality");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.PCQuality, out var PCQuality) && PCQuality){
				ListSelectValue.Add("PCQuality");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.MatchType, out var MatchType) && MatchType){
				ListSelectValue.Add("MatchType");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.InitPCPrice, out var InitPCPrice) && InitPCPrice){
				ListSelectValue.Add("InitPCPrice");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.PCPrice, out var PCPrice) && PCPrice){
				ListSelectValue.Add("PCPrice");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.InitMobilePrice, out var InitMobilePrice) && InitMobilePrice){
				ListSelectValue.Add("InitMobilePrice");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.MobilePrice, out var MobilePrice) && MobilePrice){
				ListSelectValue.Add("MobilePrice");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.PriceChange, out var PriceChange) && PriceChange){
				ListSelectValue.Add("PriceChange");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.PriceRatioType, out var PriceRatioType) && PriceRatioType){
				ListSelectValue.Add("PriceRatioType");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.PriceRatio, out var PriceRatio) && PriceRatio){
				ListSelectValue.Add("PriceRatio");
			}
			// From RCost through RCtr each flag is checked on its own, so requesting one of these
			// columns does not bring in any neighbour.
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.RCost, out var RCost) && RCost){
				ListSelectValue.Add("RCost");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.RCpc, out var RCpc) && RCpc){
				ListSelectValue.Add("RCpc");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.RClick, out var RClick) && RClick){
				ListSelectValue.Add("RClick");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.RImpression, out var RImpression) && RImpression){
				ListSelectValue.Add("RImpression");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.RCtr, out var RCtr) && RCtr){
				ListSelectValue.Add("RCtr");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.KeywordLength, out var KeywordLength) && KeywordLength){
				ListSelectValue.Add("KeywordLength");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.AccountName, out var AccountName) && AccountName){
				ListSelectValue.Add("AccountName");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.PlanName, out var PlanName) && PlanName){
				ListSelectValue.Add("PlanName");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.GroupName, out var GroupName) && GroupName){
				ListSelectValue.Add("GroupName");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Visiturl, out var Visiturl) && Visiturl){
				ListSelectValue.Add("Visiturl");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Pinyin, out var Pinyin) && Pinyin){
				ListSelectValue.Add("Pinyin");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.CreateTime, out var CreateTime) && CreateTime){
				ListSelectValue.Add("CreateTime");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.UpdateTime, out var UpdateTime) && UpdateTime){
				ListSelectValue.Add("UpdateTime");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.MobileVisiturl, out var MobileVisiturl) && MobileVisiturl){
				ListSelectValue.Add("MobileVisiturl");
			}
			// Conv and the columns after it are added only when their own flag is set. A column
			// paired by name, such as ConvCost, has to be requested separately.
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Conv, out var Conv) && Conv){
				ListSelectValue.Add("Conv");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.ConvCost, out var ConvCost) && ConvCost){
				ListSelectValue.Add("ConvCost");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Conversation, out var Conversation) && Conversation){
				ListSelectValue.Add("Conversation");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.SumConversation, out var SumConversation) && SumConversation){
				ListSelectValue.Add("SumConversation");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Customer, out var Customer) && Customer){
				ListSelectValue.Add("Customer");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.SumCustomer, out var SumCustomer) && SumCustomer){
				ListSelectValue.Add("SumCustomer");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Message, out var Message) && Message){
				ListSelectValue.Add("Message");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.SumMessage, out var SumMessage) && SumMessage){
				ListSelectValue.Add("SumMessage");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.ConversationCost, out var ConversationCost) && ConversationCost){
				ListSelectValue.Add("ConversationCost");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.SumConversationCost, out var SumConversationCost) && SumConversationCost){
				ListSelectValue.Add("SumConversationCost");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.CustomerCost, out var CustomerCost) && CustomerCost){
				ListSelectValue.Add("CustomerCost");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.SumCustomerCost, out var SumCustomerCost) && SumCustomerCost){
				ListSelectValue.Add("SumCustomerCost");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.MessageCost, out var MessageCost) && MessageCost){
				ListSelectValue.Add("MessageCost");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.SumMessageCost, out var SumMessageCost) && SumMessageCost){
				ListSelectValue.Add("SumMessageCost");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Itr, out var Itr) && Itr){
				ListSelectValue.Add("Itr");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Car, out var Car) && Car){
				ListSelectValue.Add("Car");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Wsr, out var Wsr) && Wsr){
				ListSelectValue.Add("Wsr");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.AvgRank, out var AvgRank) && AvgRank){
				ListSelectValue.Add("AvgRank");
			}
			// The count columns from ClickWx through TConv3 and the matching ...Cost columns
			// checked from ClickWxCost onward are independent flags. Asking for ClickWx alone does
			// not select ClickWxCost.
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.ClickWx, out var ClickWx) && ClickWx){
				ListSelectValue.Add("ClickWx");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.ClickBtnWx, out var ClickBtnWx) && ClickBtnWx){
				ListSelectValue.Add("ClickBtnWx");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.CopyWx, out var CopyWx) && CopyWx){
				ListSelectValue.Add("CopyWx");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.OpenWx, out var OpenWx) && OpenWx){
				ListSelectValue.Add("OpenWx");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.ScanWx, out var ScanWx) && ScanWx){
				ListSelectValue.Add("ScanWx");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Submit, out var Submit) && Submit){
				ListSelectValue.Add("Submit");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Phone, out var Phone) && Phone){
				ListSelectValue.Add("Phone");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Download, out var Download) && Download){
				ListSelectValue.Add("Download");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Register, out var Register) && Register){
				ListSelectValue.Add("Register");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Login, out var Login) && Login){
				ListSelectValue.Add("Login");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Dialogue, out var Dialogue) && Dialogue){
				ListSelectValue.Add("Dialogue");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Cart, out var Cart) && Cart){
				ListSelectValue.Add("Cart");
			}
			// The Order column name is quoted in the SQL text, because ORDER is a reserved word.
			// The reader still sees the result column as Order.
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Order, out var Order) && Order){
				ListSelectValue.Add("\"Order\"");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Payment, out var Payment) && Payment){
				ListSelectValue.Add("Payment");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Signup, out var Signup) && Signup){
				ListSelectValue.Add("Signup");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Activity, out var Activity) && Activity){
				ListSelectValue.Add("Activity");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.TConv1, out var TConv1) && TConv1){
				ListSelectValue.Add("TConv1");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.TConv2, out var TConv2) && TConv2){
				ListSelectValue.Add("TConv2");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.TConv3, out var TConv3) && TConv3){
				ListSelectValue.Add("TConv3");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.ClickWxCost, out var ClickWxCost) && ClickWxCost){
				ListSelectValue.Add("ClickWxCost");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.ClickBtnWxCost, out var ClickBtnWxCost) && ClickBtnWxCost){
				ListSelectValue.Add("ClickBtnWxCost");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.CopyWxCost, out var CopyWxCost) && CopyWxCost){
				ListSelectValue.Add("CopyWxCost");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.OpenWxCost, out var OpenWxCost) && OpenWxCost){
				ListSelectValue.Add("OpenWxCost");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.ScanWxCost, out var ScanWxCost) && ScanWxCost){
				ListSelectValue.Add("ScanWxCost");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.SubmitCost, out var SubmitCost) && SubmitCost){
				ListSelectValue.Add("SubmitCost");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.PhoneCost, out var PhoneCost) && PhoneCost){
				ListSelectValue.Add("PhoneCost");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.DownloadCost, out var DownloadCost) && DownloadCost){
				ListSelectValue.Add("DownloadCost");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.RegisterCost, out var RegisterCost) && RegisterCost){
				ListSelectValue.Add("RegisterCost");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.LoginCost, out var LoginCost) && LoginCost){
				ListSelectValue.Add("LoginCost");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.DialogueCost, out var DialogueCost) && DialogueCost){
				ListSelectValue.Add("DialogueCost");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.CartCost, out var CartCost) && CartCost){
				ListSelectValue.Add("CartCost");
			}
			// OrderCost is added as a bare name. Only the column called Order is wrapped in double
			// quotes above, so a column added next to it must be quoted in the same way only if
			// its name is itself an SQL keyword.
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.OrderCost, out var OrderCost) && OrderCost){
				ListSelectValue.Add("OrderCost");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.PaymentCost, out var PaymentCost) && PaymentCost){
				ListSelectValue.Add("PaymentCost");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.SignupCost, out var SignupCost) && SignupCost){
				ListSelectValue.Add("SignupCost");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.ActivityCost, out var ActivityCost) && ActivityCost){
				ListSelectValue.Add("ActivityCost");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.TConv1Cost, out var TConv1Cost) && TConv1Cost){
				ListSelectValue.Add("TConv1Cost");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.TConv2Cost, out var TConv2Cost) && TConv2Cost){
				ListSelectValue.Add("TConv2Cost");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.TConv3Cost, out var TConv3Cost) && TConv3Cost){
				ListSelectValue.Add("TConv3Cost");
			}
			// Tabs and TabNum are the last two checks, so when they are selected they end the
			// SELECT list.
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Tabs, out var Tabs) && Tabs){
				ListSelectValue.Add("Tabs");
			}
			if(DicBools.TryGetValue(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.TabNum, out var TabNum) && TabNum){
				ListSelectValue.Add("TabNum");
			}
			// The names are joined with commas only, with no spaces, after the SELECT keyword. For
			// example, selecting KeywordID, Keyword and PCPrice produces "SELECT
			// KeywordID,Keyword,PCPrice".
			string strSelect="SELECT "+string.Join(",",ListSelectValue);
			#region strSQL
			// The table name is fixed, so every call reads from the BidKeyword table and only the
			// column list and clauses vary.
			var sql=strSelect+" FROM BidKeyword";
			// The condition text is inserted exactly as given. For example, strWhere "AccountID=5"
			// adds " WHERE AccountID=5". Any quoting of values inside that text is left to the
			// caller.
			if(!string.IsNullOrEmpty(strWhere)){
				sql+=" WHERE "+strWhere;
			}
			// The sort text is inserted as given after ORDER BY. For example, "PCPrice DESC" adds
			// " ORDER BY PCPrice DESC", and an empty value keeps the row order chosen by the
			// database.
			if(!string.IsNullOrEmpty(strOrder)){
				sql+=" ORDER BY "+strOrder;
			}
			// A zero or negative intTop adds no LIMIT, so every matching row is returned. The
			// clauses are appended in the order WHERE, ORDER BY, LIMIT, which makes the cap apply
			// after sorting. Traced as a whole, Columns {KeywordID, Keyword}, strWhere
			// "AccountID=5", strOrder "PCPrice DESC" and intTop 20 give "SELECT KeywordID,Keyword
			// FROM BidKeyword WHERE AccountID=5 ORDER BY PCPrice DESC LIMIT 20".
			if(intTop>0){
				sql+=" LIMIT "+intTop;
			}
			// The StringBuilder only holds the finished text. Its ToString below passes the same
			// SQL on unchanged.
			var strSql=new System.Text.StringBuilder(sql);
			#endregion
			// The command is built from the plain SQL text, and no parameters are attached to it
			// here. Any values the filter needs must therefore already be written into strWhere.
			var cmd=Database.GetSqlStringCommand(strSql.ToString());
			// The using block disposes the reader when the loop finishes and also when a cast
			// inside it throws. In the throwing case the exception leaves the method and the
			// partly filled list is not returned.
			using(var reader=Database.ExecuteReader(cmd)){
				// Each Read moves to the next row, and items are appended in the order the query
				// returns rows. When strOrder is given, that is the sort order it sets.
				while(reader.Read()){
					// A new model is created per row. Fields that were not selected, or that hold
					// NULL, keep whatever value MBidKeyword sets when it is constructed.
					var item=new Pro.BidQH360.Model.BidData.MBidKeyword();
					// obj is reused for every field of the row and is overwritten before each use,
					// so no value carries over from one field or row to the next.
					object obj=null;
					// The read step tests the same flags that built the SELECT list. It therefore
					// asks the reader only for columns present in the result, because a name
					// missing from the result cannot be read by index.
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.KeywordID]){
						// The field is looked up by the name GetColumnString returns for the
						// member, so that name has to equal the name used in the SELECT list for
						// this column.
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.KeywordID)];
						// A NULL field comes back as DBNull.Value and the setter is skipped.
						// (Int64) is an unboxing cast, so it succeeds only if the reader boxed the
						// value as Int64. A boxed Int32 in this column would throw
						// InvalidCastException.
						if(!(obj == DBNull.Value))item.SetKeywordID((Int64)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.AccountID]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.AccountID)];
						if(!(obj == DBNull.Value))item.SetAccountID((Int64)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.PlanID]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.PlanID)];
						if(!(obj == DBNull.Value))item.SetPlanID((Int64)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.GroupID]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.GroupID)];
						if(!(obj == DBNull.Value))item.SetGroupID((Int64)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Keyword]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Keyword)];
						// Text columns are cast straight to String. A NULL never reaches the
						// setter, so SetKeyword only ever receives a real string.
						if(!(obj == DBNull.Value))item.SetKeyword((String)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.KRepeatTag]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.KRepeatTag)];
						if(!(obj == DBNull.Value))item.SetKRepeatTag((Int64)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Pause]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Pause)];
						// The (object) cast leaves obj as it is, so the boxed value is unboxed
						// directly into the enum type. Whether that succeeds depends on the type
						// the reader boxed for this column.
						if(!(obj == DBNull.Value))item.SetPause((Pro.BidQH360.Enum.QH360Enum.PauseStatus)(object)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.OnlineStatus]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.OnlineStatus)];
						if(!(obj == DBNull.Value))item.SetOnlineStatus((Pro.BidQH360.Enum.QH360Enum.OnlineStatus)(object)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.MobileOnlineStatus]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.MobileOnlineStatus)];
						// Unlike Pause and OnlineStatus, this field is first unboxed as int and
						// then converted to the enum. The reader must therefore box an Int32 here,
						// otherwise the (int) cast throws before any conversion takes place.
						if(!(obj == DBNull.Value))item.SetMobileOnlineStatus((Pro.BidQH360.Enum.QH360Enum.OnlineStatus)(int)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.MobileQuality]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.MobileQuality)];
						// The (int) unbox accepts only a boxed Int32. A boxed Int64, such as the
						// one the ID columns above expect, would make this line throw, so the cast
						// written for each field has to match what the reader returns for that
						// column.
						if(!(obj == DBNull.Value))item.SetMobileQuality((int)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.PCQuality]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.PCQuality)];
						if(!(obj == DBNull.Value))item.SetPCQuality((int)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.MatchType]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.MatchType)];
						if(!(obj == DBNull.Value))item.SetMatchType((Pro.BidQH360.Enum.QH360Enum.MatchType)(object)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.InitPCPrice]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.InitPCPrice)];
						// Price fields are unboxed as Double. A column whose stored value comes
						// back as a boxed integer would fail this cast instead of being widened.
						if(!(obj == DBNull.Value))item.SetInitPCPrice((Double)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.PCPrice]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.PCPrice)];
						if(!(obj == DBNull.Value))item.SetPCPrice((Double)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.InitMobilePrice]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.InitMobilePrice)];
						if(!(obj == DBNull.Value))item.SetInitMobilePrice((Double)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.MobilePrice]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.MobilePrice)];
						if(!(obj == DBNull.Value))item.SetMobilePrice((Double)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.PriceChange]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.PriceChange)];
						if(!(obj == DBNull.Value))item.SetPriceChange((int)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.PriceRatioType]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.PriceRatioType)];
						if(!(obj == DBNull.Value))item.SetPriceRatioType((Pro.BidQH360.Enum.QH360Enum.PriceRatioType)(object)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.PriceRatio]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.PriceRatio)];
						if(!(obj == DBNull.Value))item.SetPriceRatio((Double)obj);
					}
					// Within this group the casts differ. RCost, RCpc and RCtr are unboxed as
					// Double, while RClick and RImpression are unboxed as Int64, so check the cast
					// for each field when editing here.
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.RCost]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.RCost)];
						if(!(obj == DBNull.Value))item.SetRCost((Double)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.RCpc]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.RCpc)];
						if(!(obj == DBNull.Value))item.SetRCpc((Double)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.RClick]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.RClick)];
						if(!(obj == DBNull.Value))item.SetRClick((Int64)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.RImpression]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.RImpression)];
						if(!(obj == DBNull.Value))item.SetRImpression((Int64)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.RCtr]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.RCtr)];
						if(!(obj == DBNull.Value))item.SetRCtr((Double)obj);
					}
					// KeywordLength uses an (int) unbox while KRepeatTag above uses Int64. The two
					// fields need different boxed types from the reader.
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.KeywordLength]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.KeywordLength)];
						if(!(obj == DBNull.Value))item.SetKeywordLength((int)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.AccountName]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.AccountName)];
						if(!(obj == DBNull.Value))item.SetAccountName((String)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.PlanName]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.PlanName)];
						if(!(obj == DBNull.Value))item.SetPlanName((String)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.GroupName]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.GroupName)];
						if(!(obj == DBNull.Value))item.SetGroupName((String)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Visiturl]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Visiturl)];
						if(!(obj == DBNull.Value))item.SetVisiturl((String)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Pinyin]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Pinyin)];
						if(!(obj == DBNull.Value))item.SetPinyin((String)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.CreateTime]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.CreateTime)];
						// The reader must hand back a DateTime object for this column. A value
						// boxed as text would make the (DateTime) cast throw InvalidCastException
						// rather than be parsed.
						if(!(obj == DBNull.Value))item.SetCreateTime((DateTime)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.UpdateTime]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.UpdateTime)];
						if(!(obj == DBNull.Value))item.SetUpdateTime((DateTime)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.MobileVisiturl]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.MobileVisiturl)];
						if(!(obj == DBNull.Value))item.SetMobileVisiturl((String)obj);
					}
					// Counts from Conv onward are unboxed as Int64, while their cost and ratio
					// partners, such as ConvCost, are unboxed as Double.
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Conv]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Conv)];
						if(!(obj == DBNull.Value))item.SetConv((Int64)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.ConvCost]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.ConvCost)];
						if(!(obj == DBNull.Value))item.SetConvCost((Double)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Conversation]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Conversation)];
						if(!(obj == DBNull.Value))item.SetConversation((Int64)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.SumConversation]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.SumConversation)];
						if(!(obj == DBNull.Value))item.SetSumConversation((Int64)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Customer]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Customer)];
						if(!(obj == DBNull.Value))item.SetCustomer((Int64)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.SumCustomer]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.SumCustomer)];
						if(!(obj == DBNull.Value))item.SetSumCustomer((Int64)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Message]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Message)];
						if(!(obj == DBNull.Value))item.SetMessage((Int64)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.SumMessage]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.SumMessage)];
						if(!(obj == DBNull.Value))item.SetSumMessage((Int64)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.ConversationCost]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.ConversationCost)];
						if(!(obj == DBNull.Value))item.SetConversationCost((Double)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.SumConversationCost]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.SumConversationCost)];
						if(!(obj == DBNull.Value))item.SetSumConversationCost((Double)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.CustomerCost]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.CustomerCost)];
						if(!(obj == DBNull.Value))item.SetCustomerCost((Double)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.SumCustomerCost]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.SumCustomerCost)];
						if(!(obj == DBNull.Value))item.SetSumCustomerCost((Double)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.MessageCost]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.MessageCost)];
						if(!(obj == DBNull.Value))item.SetMessageCost((Double)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.SumMessageCost]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.SumMessageCost)];
						if(!(obj == DBNull.Value))item.SetSumMessageCost((Double)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Itr]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Itr)];
						if(!(obj == DBNull.Value))item.SetItr((Double)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Car]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Car)];
						if(!(obj == DBNull.Value))item.SetCar((Double)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Wsr]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Wsr)];
						if(!(obj == DBNull.Value))item.SetWsr((Double)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.AvgRank]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.AvgRank)];
						if(!(obj == DBNull.Value))item.SetAvgRank((Double)obj);
					}
					// The fields from ClickWx through TConv3 are all unboxed as Int64, so each of
					// these columns must come back from the reader as a 64-bit integer.
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.ClickWx]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.ClickWx)];
						if(!(obj == DBNull.Value))item.SetClickWx((Int64)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.ClickBtnWx]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.ClickBtnWx)];
						if(!(obj == DBNull.Value))item.SetClickBtnWx((Int64)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.CopyWx]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.CopyWx)];
						if(!(obj == DBNull.Value))item.SetCopyWx((Int64)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.OpenWx]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.OpenWx)];
						if(!(obj == DBNull.Value))item.SetOpenWx((Int64)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.ScanWx]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.ScanWx)];
						if(!(obj == DBNull.Value))item.SetScanWx((Int64)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Submit]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Submit)];
						if(!(obj == DBNull.Value))item.SetSubmit((Int64)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Phone]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Phone)];
						if(!(obj == DBNull.Value))item.SetPhone((Int64)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Download]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Download)];
						if(!(obj == DBNull.Value))item.SetDownload((Int64)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Register]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Register)];
						if(!(obj == DBNull.Value))item.SetRegister((Int64)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Login]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Login)];
						if(!(obj == DBNull.Value))item.SetLogin((Int64)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Dialogue]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Dialogue)];
						if(!(obj == DBNull.Value))item.SetDialogue((Int64)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Cart]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Cart)];
						if(!(obj == DBNull.Value))item.SetCart((Int64)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Order]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Order)];
						// Order is read by the name GetColumnString gives, and the quotes used in
						// the SELECT text are not part of that lookup.
						if(!(obj == DBNull.Value))item.SetOrder((Int64)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Payment]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Payment)];
						if(!(obj == DBNull.Value))item.SetPayment((Int64)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Signup]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Signup)];
						if(!(obj == DBNull.Value))item.SetSignup((Int64)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Activity]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Activity)];
						if(!(obj == DBNull.Value))item.SetActivity((Int64)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.TConv1]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.TConv1)];
						if(!(obj == DBNull.Value))item.SetTConv1((Int64)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.TConv2]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.TConv2)];
						if(!(obj == DBNull.Value))item.SetTConv2((Int64)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.TConv3]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.TConv3)];
						if(!(obj == DBNull.Value))item.SetTConv3((Int64)obj);
					}
					// The fields from ClickWxCost through TConv3Cost are all unboxed as Double,
					// which matches the pattern of counts as Int64 and costs as Double used above.
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.ClickWxCost]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.ClickWxCost)];
						if(!(obj == DBNull.Value))item.SetClickWxCost((Double)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.ClickBtnWxCost]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.ClickBtnWxCost)];
						if(!(obj == DBNull.Value))item.SetClickBtnWxCost((Double)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.CopyWxCost]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.CopyWxCost)];
						if(!(obj == DBNull.Value))item.SetCopyWxCost((Double)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.OpenWxCost]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.OpenWxCost)];
						if(!(obj == DBNull.Value))item.SetOpenWxCost((Double)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.ScanWxCost]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.ScanWxCost)];
						if(!(obj == DBNull.Value))item.SetScanWxCost((Double)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.SubmitCost]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.SubmitCost)];
						if(!(obj == DBNull.Value))item.SetSubmitCost((Double)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.PhoneCost]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.PhoneCost)];
						if(!(obj == DBNull.Value))item.SetPhoneCost((Double)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.DownloadCost]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.DownloadCost)];
						if(!(obj == DBNull.Value))item.SetDownloadCost((Double)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.RegisterCost]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.RegisterCost)];
						if(!(obj == DBNull.Value))item.SetRegisterCost((Double)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.LoginCost]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.LoginCost)];
						if(!(obj == DBNull.Value))item.SetLoginCost((Double)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.DialogueCost]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.DialogueCost)];
						if(!(obj == DBNull.Value))item.SetDialogueCost((Double)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.CartCost]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.CartCost)];
						if(!(obj == DBNull.Value))item.SetCartCost((Double)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.OrderCost]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.OrderCost)];
						if(!(obj == DBNull.Value))item.SetOrderCost((Double)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.PaymentCost]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.PaymentCost)];
						if(!(obj == DBNull.Value))item.SetPaymentCost((Double)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.SignupCost]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.SignupCost)];
						if(!(obj == DBNull.Value))item.SetSignupCost((Double)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.ActivityCost]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.ActivityCost)];
						if(!(obj == DBNull.Value))item.SetActivityCost((Double)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.TConv1Cost]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.TConv1Cost)];
						if(!(obj == DBNull.Value))item.SetTConv1Cost((Double)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.TConv2Cost]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.TConv2Cost)];
						if(!(obj == DBNull.Value))item.SetTConv2Cost((Double)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.TConv3Cost]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.TConv3Cost)];
						if(!(obj == DBNull.Value))item.SetTConv3Cost((Double)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Tabs]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.Tabs)];
						// Tabs is unboxed as Int64 while TabNum below uses int, so the two last
						// fields expect different boxed types.
						if(!(obj == DBNull.Value))item.SetTabs((Int64)obj);
					}
					if(DicBools[Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.TabNum]){
						obj=reader[Pro.BidQH360.Model.BidData.MBidKeywordBase.GetColumnString(Pro.BidQH360.Model.BidData.ColumnName.EBidKeyword.TabNum)];
						if(!(obj == DBNull.Value))item.SetTabNum((int)obj);
					}
					// The item is added only after every flagged field of the row has been set. A
					// failed cast on any field ends the whole call instead of skipping just that
					// row.
					list.Add(item);
				}
			}
			// The returned list holds one model per row read, in reader order, and is empty when
			// the query matched nothing.
			return list;
		}
		#endregion
	}
}
