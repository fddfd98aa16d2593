/*
 * Builds a parameterised SQLite UPDATE command for the BidKeyword table from an MBidKeyword model.
 * Only the columns whose matching Is-flag is set on the model are written. Each chosen column adds
 * a "column=@column," assignment to a MySqlString and a SQLiteParameter of the same name to a
 * list, in one fixed column order. If no flag is set, a harmless "Select 1" command comes back
 * instead of an UPDATE. Otherwise the rows to change are picked either by the model's KeywordID or
 * by a caller-supplied list of SqlWhere conditions. The method only builds the ICommand, with its
 * connection, text and parameters; running it is left to the caller.
 */
namespace Pro.BidQH360.Dal.BidData
{
    using ColumnName = Pro.BidQH360.Model.BidData.ColumnName;
    using Pro.BidQH360.Model.BidData;
    using Pro.BidSqlite;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Data.SQLite;
    using System.Runtime.CompilerServices;

    public partial class DBidKeywordBase : DBSqliteManager
    {
        /// <summary>
        /// Marked virtual, so a derived class can replace how the update is built. NoInlining tells
        /// the JIT not to inline it. The method needs a non-null model, because the first flag
        /// check reads model.IsAccountID and a null model throws there. The connection is never
        /// opened, checked or used here; it is only stored on the returned command. A null wheres
        /// means "match this model's KeywordID", while a non-null list, even an empty one, is given
        /// to MySQLTools.GetWhere instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetUpdateCommand(DbConnection connection, MBidKeyword model, List<SqlWhere> wheres)
        {
            // The statement text grows in this builder, starting with the fixed table name. Every
            // column name added later comes from MBidKeywordBase.GetColumnString, and no model
            // value is ever placed in the text. Values travel only as parameters, so a keyword
            // containing quotes or commas cannot change the shape of the statement.
            MySqlString sql = new MySqlString(0x800);
            // Turns true as soon as any column is added to the SET list. It is checked only after
            // the SET list is closed, to choose between a real UPDATE and the "Select 1"
            // placeholder.
            bool flag = false;
            // Collects one parameter per SET assignment, in the same order the assignments are
            // appended. One more is added for the KeywordID filter when wheres is null. GetWhere
            // may add further parameters through its ref argument.
            List<SQLiteParameter> par = new List<SQLiteParameter>();
            sql.Append("Update BidKeyword Set ");
            // Every block from here on follows the same three steps: mark that an assignment
            // exists, append "name=@name,", and add a parameter whose name is that same column
            // string. For example, if only IsPlanID and IsPCPrice are true, exactly two
            // assignments and two parameters come out of this run of blocks, in that order. A
            // column whose flag is false is left as it is in the database, whatever value the
            // model property holds.
            if (model.IsAccountID)
            {
                flag = true;
                // The column string is used twice, once as the assigned column and once after "@"
                // as the placeholder. The same string is then used as ParameterName. Keeping all
                // three identical is what ties each placeholder to its value, so a change to one
                // of them has to be made to all three.
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.AccountID) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.AccountID) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.AccountID), Value = model.AccountID });
            }
            if (model.IsPlanID)
            {
                // PlanID and GroupID are written independently of AccountID. Setting one flag does
                // not pull the others into the statement, so moving a keyword between plans needs
                // each changed ID flagged on its own.
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PlanID) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PlanID) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PlanID), Value = model.PlanID });
            }
            if (model.IsGroupID)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.GroupID) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.GroupID) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.GroupID), Value = model.GroupID });
            }
            if (model.IsKeyword)
            {
                // Keyword is bound as a parameter like every other value. Any text, including
                // punctuation or an empty string, goes to the column as given. A null value is
                // simply passed on as the parameter value.
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Keyword) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Keyword) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Keyword), Value = model.Keyword });
            }
            if (model.IsKRepeatTag)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.KRepeatTag) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.KRepeatTag) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.KRepeatTag), Value = model.KRepeatTag });
            }
            if (model.IsPause)
            {
                // Pause, OnlineStatus, MatchType and PriceRatioType are cast to int before
                // binding, so the parameter carries a plain integer rather than the property's own
                // type. A new column of the same kind would need the same cast.
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Pause) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Pause) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Pause), Value = (int) model.Pause });
            }
            if (model.IsOnlineStatus)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.OnlineStatus) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.OnlineStatus) + ",");
                // OnlineStatus is cast to int here, but MobileOnlineStatus in the next block is
                // bound without a cast. Each parameter therefore carries whatever type its model
                // property has.
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.OnlineStatus), Value = (int) model.OnlineStatus });
            }
            if (model.IsMobileOnlineStatus)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.MobileOnlineStatus) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.MobileOnlineStatus) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.MobileOnlineStatus), Value = model.MobileOnlineStatus });
            }
            if (model.IsMobileQuality)
            {
                // MobileQuality and PCQuality are separate columns with separate flags, so either
                // can be updated alone. The values are bound exactly as the model holds them, with
                // no range check in this method.
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.MobileQuality) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.MobileQuality) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.MobileQuality), Value = model.MobileQuality });
            }
            if (model.IsPCQuality)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PCQuality) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PCQuality) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PCQuality), Value = model.PCQuality });
            }
            if (model.IsMatchType)
            {
                // MatchType is written as its integer value through the cast. Any value the
                // property holds passes through unchecked, since no validation happens before
                // binding.
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.MatchType) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.MatchType) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.MatchType), Value = (int) model.MatchType });
            }
            if (model.IsInitPCPrice)
            {
                // InitPCPrice and PCPrice each have their own flag. Writing the current price does
                // not touch the initial price unless IsInitPCPrice is also set, and the same holds
                // for the mobile pair below.
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.InitPCPrice) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.InitPCPrice) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.InitPCPrice), Value = model.InitPCPrice });
            }
            if (model.IsPCPrice)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PCPrice) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PCPrice) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PCPrice), Value = model.PCPrice });
            }
            if (model.IsInitMobilePrice)
            {
                // The mobile price pair mirrors the PC pair above. InitMobilePrice and MobilePrice
                // are written only when their own flags are set, and the values are bound as they
                // stand, with no rounding or limits applied here.
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.InitMobilePrice) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.InitMobilePrice) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.InitMobilePrice), Value = model.InitMobilePrice });
            }
            if (model.IsMobilePrice)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.MobilePrice) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.MobilePrice) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.MobilePrice), Value = model.MobilePrice });
            }
            if (model.IsPriceChange)
            {
                // PriceChange, PriceRatioType and PriceRatio are three separate flagged columns.
                // This method does not derive any of them from the price fields above, so a caller
                // that changes a price must set these itself if they are meant to follow.
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PriceChange) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PriceChange) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PriceChange), Value = model.PriceChange });
            }
            if (model.IsPriceRatioType)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PriceRatioType) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PriceRatioType) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PriceRatioType), Value = (int) model.PriceRatioType });
            }
            if (model.IsPriceRatio)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PriceRatio) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PriceRatio) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PriceRatio), Value = model.PriceRatio });
            }
            if (model.IsRCost)
            {
                // RCost, RCpc, RClick, RImpression and RCtr are written as given. In particular
                // RCtr is not recomputed from RClick and RImpression here, so updating the counts
                // alone leaves the stored RCtr unchanged.
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.RCost) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.RCost) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.RCost), Value = model.RCost });
            }
            if (model.IsRCpc)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.RCpc) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.RCpc) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.RCpc), Value = model.RCpc });
            }
            if (model.IsRClick)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.RClick) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.RClick) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.RClick), Value = model.RClick });
            }
            if (model.IsRImpression)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.RImpression) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.RImpression) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.RImpression), Value = model.RImpression });
            }
            if (model.IsRCtr)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.RCtr) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.RCtr) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.RCtr), Value = model.RCtr });
            }
            if (model.IsKeywordLength)
            {
                // KeywordLength is not derived from Keyword in this method. A caller that changes
                // Keyword and wants the length to follow must set both values and both flags.
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.KeywordLength) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.KeywordLength) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.KeywordLength), Value = model.KeywordLength });
            }
            if (model.IsAccountName)
            {
                // AccountName, PlanName and GroupName sit next to the ID columns but are flagged
                // separately. Updating an ID does not refresh the matching name here, nor the
                // other way round.
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.AccountName) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.AccountName) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.AccountName), Value = model.AccountName });
            }
            if (model.IsPlanName)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PlanName) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PlanName) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PlanName), Value = model.PlanName });
            }
            if (model.IsGroupName)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.GroupName) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.GroupName) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.GroupName), Value = model.GroupName });
            }
            if (model.IsVisiturl)
            {
                // Visiturl and MobileVisiturl, further down, are separate columns. Each URL is
                // bound as a string parameter and stored unchanged, without any check of its form
                // in this method.
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Visiturl) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Visiturl) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Visiturl), Value = model.Visiturl });
            }
            if (model.IsPinyin)
            {
                // Pinyin is another value this method does not compute from Keyword. It is written
                // only when IsPinyin is set, with whatever the model supplies.
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Pinyin) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Pinyin) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Pinyin), Value = model.Pinyin });
            }
            if (model.IsCreateTime)
            {
                // CreateTime is written only when it is explicitly flagged, so an ordinary update
                // leaves the row's creation time alone.
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.CreateTime) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.CreateTime) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.CreateTime), Value = model.CreateTime });
            }
            if (model.IsUpdateTime)
            {
                // UpdateTime is not stamped automatically. The row gets a new value only if the
                // caller set the model's UpdateTime and its flag before asking for the command.
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.UpdateTime) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.UpdateTime) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.UpdateTime), Value = model.UpdateTime });
            }
            if (model.IsMobileVisiturl)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.MobileVisiturl) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.MobileVisiturl) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.MobileVisiturl), Value = model.MobileVisiturl });
            }
            if (model.IsConv)
            {
                // The conversion columns that start here, such as Conv, ConvCost, Conversation and
                // Customer, are bound with the model's values, and nothing in this method adds or
                // combines them.
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Conv) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Conv) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Conv), Value = model.Conv });
            }
            if (model.IsConvCost)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ConvCost) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ConvCost) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ConvCost), Value = model.ConvCost });
            }
            if (model.IsConversation)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Conversation) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Conversation) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Conversation), Value = model.Conversation });
            }
            if (model.IsSumConversation)
            {
                // Each Sum column has its own flag, separate from its non-Sum partner. Writing
                // Conversation does not add it to SumConversation, so totals change only when the
                // caller flags and supplies them directly.
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SumConversation) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SumConversation) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SumConversation), Value = model.SumConversation });
            }
            if (model.IsCustomer)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Customer) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Customer) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Customer), Value = model.Customer });
            }
            if (model.IsSumCustomer)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SumCustomer) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SumCustomer) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SumCustomer), Value = model.SumCustomer });
            }
            if (model.IsMessage)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Message) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Message) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Message), Value = model.Message });
            }
            if (model.IsSumMessage)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SumMessage) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SumMessage) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SumMessage), Value = model.SumMessage });
            }
            if (model.IsConversationCost)
            {
                // Cost columns such as ConversationCost and CustomerCost are written as supplied.
                // This method does not derive any cost from counts and spend, and the matching Sum
                // cost columns again need their own flags.
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ConversationCost) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ConversationCost) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ConversationCost), Value = model.ConversationCost });
            }
            if (model.IsSumConversationCost)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SumConversationCost) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SumConversationCost) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SumConversationCost), Value = model.SumConversationCost });
            }
            if (model.IsCustomerCost)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.CustomerCost) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.CustomerCost) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.CustomerCost), Value = model.CustomerCost });
            }
            if (model.IsSumCustomerCost)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SumCustomerCost) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SumCustomerCost) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SumCustomerCost), Value = model.SumCustomerCost });
            }
            if (model.IsMessageCost)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.MessageCost) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.MessageCost) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.MessageCost), Value = model.MessageCost });
            }
            if (model.IsSumMessageCost)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SumMessageCost) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SumMessageCost) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SumMessageCost), Value = model.SumMessageCost });
            }
            if (model.IsItr)
            {
                // Itr, Car, Wsr and AvgRank follow the same pattern: the column string is used
                // both for the assignment and as the parameter name, and the model value is bound
                // unchanged.
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Itr) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Itr) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Itr), Value = model.Itr });
            }
            if (model.IsCar)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Car) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Car) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Car), Value = model.Car });
            }
            if (model.IsWsr)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Wsr) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Wsr) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Wsr), Value = model.Wsr });
            }
            if (model.IsAvgRank)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.AvgRank) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.AvgRank) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.AvgRank), Value = model.AvgRank });
            }
            if (model.IsClickWx)
            {
                // ClickWx, ClickBtnWx, CopyWx, OpenWx and ScanWx each add their own assignment.
                // Their Cost partners further down are independent, so updating a count leaves its
                // cost column untouched unless that is flagged too.
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ClickWx) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ClickWx) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ClickWx), Value = model.ClickWx });
            }
            if (model.IsClickBtnWx)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ClickBtnWx) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ClickBtnWx) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ClickBtnWx), Value = model.ClickBtnWx });
            }
            if (model.IsCopyWx)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.CopyWx) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.CopyWx) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.CopyWx), Value = model.CopyWx });
            }
            if (model.IsOpenWx)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.OpenWx) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.OpenWx) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.OpenWx), Value = model.OpenWx });
            }
            if (model.IsScanWx)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ScanWx) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ScanWx) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ScanWx), Value = model.ScanWx });
            }
            if (model.IsSubmit)
            {
                // From Submit through Activity, each count column is handled the same way. The
                // position of a block only decides where its assignment appears in the SET list,
                // which has no effect on the result because the parameters are matched by name.
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Submit) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Submit) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Submit), Value = model.Submit });
            }
            if (model.IsPhone)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Phone) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Phone) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Phone), Value = model.Phone });
            }
            if (model.IsDownload)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Download) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Download) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Download), Value = model.Download });
            }
            if (model.IsRegister)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Register) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Register) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Register), Value = model.Register });
            }
            if (model.IsLogin)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Login) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Login) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Login), Value = model.Login });
            }
            if (model.IsDialogue)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Dialogue) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Dialogue) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Dialogue), Value = model.Dialogue });
            }
            if (model.IsCart)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Cart) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Cart) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Cart), Value = model.Cart });
            }
            if (model.IsOrder)
            {
                flag = true;
                // Order is the only column whose name is wrapped in double quotes on the left of
                // "=". ORDER is an SQL keyword, and double quotes make SQLite read it as a column
                // name. The placeholder and ParameterName stay unquoted, so "@Order" still matches
                // the parameter.
                sql.Append("\"" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Order) + "\"=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Order) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Order), Value = model.Order });
            }
            if (model.IsPayment)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Payment) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Payment) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Payment), Value = model.Payment });
            }
            if (model.IsSignup)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Signup) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Signup) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Signup), Value = model.Signup });
            }
            if (model.IsActivity)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Activity) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Activity) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Activity), Value = model.Activity });
            }
            if (model.IsTConv1)
            {
                // TConv1, TConv2 and TConv3 are three numbered columns with separate flags, and
                // each is bound as it stands. The TConv Cost columns later in the method pair with
                // them but are written only when their own flags are set.
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.TConv1) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.TConv1) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.TConv1), Value = model.TConv1 });
            }
            if (model.IsTConv2)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.TConv2) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.TConv2) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.TConv2), Value = model.TConv2 });
            }
            if (model.IsTConv3)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.TConv3) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.TConv3) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.TConv3), Value = model.TConv3 });
            }
            if (model.IsClickWxCost)
            {
                // The Cost columns from here to TConv3Cost follow the same rule as the counts:
                // each value is bound without being derived from any other column, and only
                // flagged columns are included.
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ClickWxCost) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ClickWxCost) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ClickWxCost), Value = model.ClickWxCost });
            }
            if (model.IsClickBtnWxCost)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ClickBtnWxCost) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ClickBtnWxCost) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ClickBtnWxCost), Value = model.ClickBtnWxCost });
            }
            if (model.IsCopyWxCost)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.CopyWxCost) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.CopyWxCost) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.CopyWxCost), Value = model.CopyWxCost });
            }
            if (model.IsOpenWxCost)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.OpenWxCost) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.OpenWxCost) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.OpenWxCost), Value = model.OpenWxCost });
            }
            if (model.IsScanWxCost)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ScanWxCost) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ScanWxCost) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ScanWxCost), Value = model.ScanWxCost });
            }
            if (model.IsSubmitCost)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SubmitCost) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SubmitCost) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SubmitCost), Value = model.SubmitCost });
            }
            if (model.IsPhoneCost)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PhoneCost) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PhoneCost) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PhoneCost), Value = model.PhoneCost });
            }
            if (model.IsDownloadCost)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.DownloadCost) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.DownloadCost) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.DownloadCost), Value = model.DownloadCost });
            }
            if (model.IsRegisterCost)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.RegisterCost) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.RegisterCost) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.RegisterCost), Value = model.RegisterCost });
            }
            if (model.IsLoginCost)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.LoginCost) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.LoginCost) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.LoginCost), Value = model.LoginCost });
            }
            if (model.IsDialogueCost)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.DialogueCost) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.DialogueCost) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.DialogueCost), Value = model.DialogueCost });
            }
            if (model.IsCartCost)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.CartCost) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.CartCost) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.CartCost), Value = model.CartCost });
            }
            if (model.IsOrderCost)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.OrderCost) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.OrderCost) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.OrderCost), Value = model.OrderCost });
            }
            if (model.IsPaymentCost)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PaymentCost) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PaymentCost) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PaymentCost), Value = model.PaymentCost });
            }
            if (model.IsSignupCost)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SignupCost) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SignupCost) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SignupCost), Value = model.SignupCost });
            }
            if (model.IsActivityCost)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ActivityCost) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ActivityCost) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ActivityCost), Value = model.ActivityCost });
            }
            if (model.IsTConv1Cost)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.TConv1Cost) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.TConv1Cost) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.TConv1Cost), Value = model.TConv1Cost });
            }
            if (model.IsTConv2Cost)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.TConv2Cost) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.TConv2Cost) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.TConv2Cost), Value = model.TConv2Cost });
            }
            if (model.IsTConv3Cost)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.TConv3Cost) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.TConv3Cost) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.TConv3Cost), Value = model.TConv3Cost });
            }
            if (model.IsTabs)
            {
                // Tabs and TabNum are written independently. TabNum is not computed from Tabs
                // here, so a caller changing one must set the other itself for the two to stay
                // consistent.
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Tabs) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Tabs) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Tabs), Value = model.Tabs });
            }
            if (model.IsTabNum)
            {
                flag = true;
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.TabNum) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.TabNum) + ",");
                par.Add(new SQLiteParameter { ParameterName = MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.TabNum), Value = model.TabNum });
            }
            // Every assignment ends with a comma, so after the last flagged column one is left
            // hanging. It is passed to RemoveLast before the WHERE keyword is added, so that the
            // statement reads "...=@name where" rather than "...,where".
            sql.RemoveLast(",");
            // " where " is appended before the flag check. When nothing was flagged, this text,
            // "Update BidKeyword Set  where ", is built and then thrown away.
            sql.Append(" where ");
            // With no flagged column there is nothing to set, and an UPDATE with an empty SET list
            // would not be valid SQL. The method returns a command running "Select 1" on the same
            // connection, with no parameters attached, so callers can run whatever comes back
            // without first checking for that case.
            if (!flag)
            {
                return new ICommand { Connection = connection, SqlText = "Select 1" };
            }
            // A null wheres selects the default filter on the model's own KeywordID. The model
            // must then carry the key of the row to change, even though KeywordID has no flag and
            // is never part of the SET list.
            if (wheres == null)
            {
                // " 1=1 and " gives a fixed leading condition. Together with the " where " above,
                // the text becomes "... where  1=1 and " followed by the key comparison; the
                // double space is harmless to SQLite.
                sql.Append(" 1=1 and ");
                // This filter uses the same column-string-twice pattern as the SET assignments,
                // comparing the key column with the @ placeholder of the same name.
                sql.Append(MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.KeywordID) + "=@" + MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.KeywordID));
                // Unlike every other parameter, this name comes from the enum member's ToString
                // rather than from GetColumnString. It binds to the placeholder just above only
                // where those two strings are the same, so a change to either naming has to keep
                // them in step.
                par.Add(new SQLiteParameter { ParameterName = ColumnName.EBidKeyword.KeywordID.ToString(), Value = model.KeywordID });
            }
            else
            {
                // With a list given, the model's KeywordID is ignored and GetWhere alone decides
                // which rows change. It receives the builder and the parameter list by ref, so it
                // can append both the conditions and the parameters they need after the SET
                // parameters already collected.
                MySQLTools.GetWhere(wheres, ref sql, ref par);
            }
            // The command gets the finished text and an array built from the parameter list at
            // this moment, in the order the assignments and filters were added. The statement is
            // not run here, and the connection is handed over exactly as it was received.
            return new ICommand { Connection = connection, SqlText = sql.ToString(), Parameters = par.ToArray() };
        }
    }
}
