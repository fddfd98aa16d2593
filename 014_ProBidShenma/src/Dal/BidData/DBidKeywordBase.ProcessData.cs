/*
 * Builds one MBidKeyword object per row of a SQLite query result by overriding ProcessData from
 * DBSqliteManager. Inside the row loop, each keyword column is guarded by its flag in DicBools.
 * When the flag is set, the column is looked up by the name MBidKeywordBase.GetColumnString
 * returns. A non-null value is unboxed to the type of the matching setter and passed to it. Each
 * finished object is appended to the caller's list. So DicBools must be filled to match the
 * query's selected columns before the reader reaches this method.
 */
using Pro.BidShenma.BidManager.Enum;
using Pro.BidShenma.Model.BidData;
using Pro.BidSqlite;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using ShenmaEnum = Pro.Model.Enum.ShenmaEnum;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Dal.BidData
{
    /// <summary>
    /// 竞价模块数据层
    /// </summary>
    public partial class DBidKeywordBase : DBSqliteManager
    {        
        #region 重写执行数据处理
        /// <summary>
        /// Fills list from reader and returns nothing. The list is never cleared, so rows are
        /// appended after any entries it already holds. An empty result set leaves it unchanged.
        /// The reader is only advanced here, never closed or disposed.
        /// </summary>
        public override void ProcessData(DbDataReader reader, IList list)
        {
            // Read moves to the next row and returns false once the rows run out, so each result
            // row gives exactly one object, kept in reader order.
            while (reader.Read())
            {
                // A fresh object per row means a column that is skipped or NULL keeps whatever a
                // new MBidKeyword starts with, not a value from the previous row.
                MBidKeyword info = new MBidKeyword();
                #region 对象赋值
                // One slot is reused by every block below; each block assigns it before testing
                // it, so no value carries over from one column to the next.
                object val = null;
                // The flag lets one method serve queries that select only some columns. Reading a
                // name that is missing from the result set makes the reader's indexer throw, so a
                // flag must be true only for columns the query returned.
                if (this.DicBools[ColumnName.EBidKeyword.KeywordID])
                {
                    // Columns are found by name, so their order in the SELECT does not matter. The
                    // name comes from MBidKeywordBase.GetColumnString for the enum member, and
                    // this code and the SQL must agree on it.
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.KeywordID)];
                    // A NULL cell arrives as DBNull.Value, not null, and casting it would throw.
                    // Skipping the setter keeps NULL from reaching the model.
                    if (val != DBNull.Value)
                        info.SetKeywordID((long)val);
                }
                // Same pattern as KeywordID: the unboxing cast to long succeeds only if the reader
                // boxed an Int64. A boxed Int32 here would throw InvalidCastException rather than
                // widen.
                if (this.DicBools[ColumnName.EBidKeyword.AccountID])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.AccountID)];
                    if (val != DBNull.Value)
                        info.SetAccountID((long)val);
                }
                // Plan and group ids follow the same long unboxing rule as the keyword and account
                // ids above.
                if (this.DicBools[ColumnName.EBidKeyword.PlanID])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PlanID)];
                    if (val != DBNull.Value)
                        info.SetPlanID((long)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.GroupID])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.GroupID)];
                    if (val != DBNull.Value)
                        info.SetGroupID((long)val);
                }
                // The string cast is a reference cast, so any non-string object in this column,
                // such as a byte array, throws InvalidCastException.
                if (this.DicBools[ColumnName.EBidKeyword.Keyword])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Keyword)];
                    if (val != DBNull.Value)
                        info.SetKeyword((string)val);
                }
                // Read as long like the ids; the value is passed through as stored, with no check.
                if (this.DicBools[ColumnName.EBidKeyword.KRepeatTag])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.KRepeatTag)];
                    if (val != DBNull.Value)
                        info.SetKRepeatTag((long)val);
                }
                // Unboxing to an enum succeeds only when the boxed value has the enum's own
                // underlying type. The integer is not range-checked, so a stored number with no
                // named member still yields that enum value.
                if (this.DicBools[ColumnName.EBidKeyword.Pause])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Pause)];
                    if (val != DBNull.Value)
                        info.SetPause((ShenmaEnum.PauseStatus)val);
                }
                // Same enum unboxing rule as Pause applies to this status column.
                if (this.DicBools[ColumnName.EBidKeyword.OnlineStatus])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.OnlineStatus)];
                    if (val != DBNull.Value)
                        info.SetOnlineStatus((ShenmaEnum.OnlineStatus)val);
                }
                // Unlike the id columns, this one is unboxed as int, so the reader must hand back
                // an Int32 for it. A boxed Int64 would throw.
                if (this.DicBools[ColumnName.EBidKeyword.MobileQuality])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.MobileQuality)];
                    if (val != DBNull.Value)
                        info.SetMobileQuality((int)val);
                }
                // PC quality is paired with mobile quality above and has the same int unboxing
                // rule.
                if (this.DicBools[ColumnName.EBidKeyword.PCQuality])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PCQuality)];
                    if (val != DBNull.Value)
                        info.SetPCQuality((int)val);
                }
                // The match type column is cast to an enum like Pause, with the same
                // underlying-type requirement and no range check.
                if (this.DicBools[ColumnName.EBidKeyword.MatchType])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.MatchType)];
                    if (val != DBNull.Value)
                        info.SetMatchType((ShenmaEnum.MatchType)val);
                }
                // Prices are unboxed as double. For example, a stored 1.5 reaches SetInitPCPrice
                // as 1.5, while a NULL leaves the setter uncalled.
                if (this.DicBools[ColumnName.EBidKeyword.InitPCPrice])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.InitPCPrice)];
                    if (val != DBNull.Value)
                        info.SetInitPCPrice((double)val);
                }
                // The current PC price is read independently of the initial one. Nothing here
                // compares the two or derives one from the other.
                if (this.DicBools[ColumnName.EBidKeyword.PCPrice])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PCPrice)];
                    if (val != DBNull.Value)
                        info.SetPCPrice((double)val);
                }
                // The mobile price pair mirrors the PC pair: two separate double columns, each
                // guarded by its own flag.
                if (this.DicBools[ColumnName.EBidKeyword.InitMobilePrice])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.InitMobilePrice)];
                    if (val != DBNull.Value)
                        info.SetInitMobilePrice((double)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.MobilePrice])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.MobilePrice)];
                    if (val != DBNull.Value)
                        info.SetMobilePrice((double)val);
                }
                // Unlike the surrounding price columns, this one is unboxed as int, not double.
                if (this.DicBools[ColumnName.EBidKeyword.PriceChange])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PriceChange)];
                    if (val != DBNull.Value)
                        info.SetPriceChange((int)val);
                }
                // Read as an enum with the same unboxing rule as Pause. Its companion ratio below
                // is a separate double column.
                if (this.DicBools[ColumnName.EBidKeyword.PriceRatioType])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PriceRatioType)];
                    if (val != DBNull.Value)
                        info.SetPriceRatioType((ShenmaEnum.PriceRatioType)val);
                }
                // The ratio is stored and read as double. No relation to PriceRatioType is
                // enforced here.
                if (this.DicBools[ColumnName.EBidKeyword.PriceRatio])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PriceRatio)];
                    if (val != DBNull.Value)
                        info.SetPriceRatio((double)val);
                }
                // The R-prefixed statistics start here. Cost, cpc and ctr are doubles, while click
                // and impression are longs.
                if (this.DicBools[ColumnName.EBidKeyword.RCost])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.RCost)];
                    if (val != DBNull.Value)
                        info.SetRCost((double)val);
                }
                // Read as stored rather than computed from RCost and RClick, so it can disagree
                // with them if the table does.
                if (this.DicBools[ColumnName.EBidKeyword.RCpc])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.RCpc)];
                    if (val != DBNull.Value)
                        info.SetRCpc((double)val);
                }
                // Counts such as clicks are unboxed as long, so the reader must return Int64 for
                // them.
                if (this.DicBools[ColumnName.EBidKeyword.RClick])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.RClick)];
                    if (val != DBNull.Value)
                        info.SetRClick((long)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.RImpression])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.RImpression)];
                    if (val != DBNull.Value)
                        info.SetRImpression((long)val);
                }
                // Also read as stored; nothing here recomputes it from RClick and RImpression.
                if (this.DicBools[ColumnName.EBidKeyword.RCtr])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.RCtr)];
                    if (val != DBNull.Value)
                        info.SetRCtr((double)val);
                }
                // Read from its own int column and not taken from the Keyword string's length, so
                // the two are not kept in step here.
                if (this.DicBools[ColumnName.EBidKeyword.KeywordLength])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.KeywordLength)];
                    if (val != DBNull.Value)
                        info.SetKeywordLength((int)val);
                }
                // The account, plan and group names are plain string columns, guarded and
                // NULL-checked like the ids.
                if (this.DicBools[ColumnName.EBidKeyword.AccountName])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.AccountName)];
                    if (val != DBNull.Value)
                        info.SetAccountName((string)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.PlanName])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PlanName)];
                    if (val != DBNull.Value)
                        info.SetPlanName((string)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.GroupName])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.GroupName)];
                    if (val != DBNull.Value)
                        info.SetGroupName((string)val);
                }
                // The visit URL is copied as text with no validation. The mobile URL further down
                // is a separate column.
                if (this.DicBools[ColumnName.EBidKeyword.Visiturl])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Visiturl)];
                    if (val != DBNull.Value)
                        info.SetVisiturl((string)val);
                }
                // Pinyin is another independent string column; nothing here derives it from
                // Keyword.
                if (this.DicBools[ColumnName.EBidKeyword.Pinyin])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Pinyin)];
                    if (val != DBNull.Value)
                        info.SetPinyin((string)val);
                }
                // Unboxing to DateTime needs the reader to return a DateTime object. A value that
                // comes back as text or a number throws InvalidCastException.
                if (this.DicBools[ColumnName.EBidKeyword.CreateTime])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.CreateTime)];
                    if (val != DBNull.Value)
                        info.SetCreateTime((DateTime)val);
                }
                // The update time follows the same DateTime rule and is not compared with the
                // create time.
                if (this.DicBools[ColumnName.EBidKeyword.UpdateTime])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.UpdateTime)];
                    if (val != DBNull.Value)
                        info.SetUpdateTime((DateTime)val);
                }
                // Kept apart from Visiturl, so a row can carry a mobile URL without a PC one, or
                // the reverse.
                if (this.DicBools[ColumnName.EBidKeyword.MobileVisiturl])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.MobileVisiturl)];
                    if (val != DBNull.Value)
                        info.SetMobileVisiturl((string)val);
                }
                // The conversion figures start here. Counts are unboxed as long and the matching
                // cost columns as double.
                if (this.DicBools[ColumnName.EBidKeyword.Conv])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Conv)];
                    if (val != DBNull.Value)
                        info.SetConv((long)val);
                }
                // Read from its own column, not worked out from Conv, so for example Conv 4 with
                // ConvCost 10.0 is taken exactly as stored.
                if (this.DicBools[ColumnName.EBidKeyword.ConvCost])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ConvCost)];
                    if (val != DBNull.Value)
                        info.SetConvCost((double)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.Conversation])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Conversation)];
                    if (val != DBNull.Value)
                        info.SetConversation((long)val);
                }
                // Each Sum column is read separately from its unprefixed partner. A NULL in one
                // leaves the other unaffected.
                if (this.DicBools[ColumnName.EBidKeyword.SumConversation])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SumConversation)];
                    if (val != DBNull.Value)
                        info.SetSumConversation((long)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.Customer])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Customer)];
                    if (val != DBNull.Value)
                        info.SetCustomer((long)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.SumCustomer])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SumCustomer)];
                    if (val != DBNull.Value)
                        info.SetSumCustomer((long)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.Message])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Message)];
                    if (val != DBNull.Value)
                        info.SetMessage((long)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.SumMessage])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SumMessage)];
                    if (val != DBNull.Value)
                        info.SetSumMessage((long)val);
                }
                // The cost columns for conversation, customer and message come from the table and
                // are not computed from the counts above.
                if (this.DicBools[ColumnName.EBidKeyword.ConversationCost])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ConversationCost)];
                    if (val != DBNull.Value)
                        info.SetConversationCost((double)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.SumConversationCost])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SumConversationCost)];
                    if (val != DBNull.Value)
                        info.SetSumConversationCost((double)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.CustomerCost])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.CustomerCost)];
                    if (val != DBNull.Value)
                        info.SetCustomerCost((double)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.SumCustomerCost])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SumCustomerCost)];
                    if (val != DBNull.Value)
                        info.SetSumCustomerCost((double)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.MessageCost])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.MessageCost)];
                    if (val != DBNull.Value)
                        info.SetMessageCost((double)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.SumMessageCost])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SumMessageCost)];
                    if (val != DBNull.Value)
                        info.SetSumMessageCost((double)val);
                }
                // These ratio and rank fields are all unboxed as double, so integer-typed storage
                // for them would throw.
                if (this.DicBools[ColumnName.EBidKeyword.Itr])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Itr)];
                    if (val != DBNull.Value)
                        info.SetItr((double)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.Car])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Car)];
                    if (val != DBNull.Value)
                        info.SetCar((double)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.Wsr])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Wsr)];
                    if (val != DBNull.Value)
                        info.SetWsr((double)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.AvgRank])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.AvgRank)];
                    if (val != DBNull.Value)
                        info.SetAvgRank((double)val);
                }
                // The run of Wx and action counts that follows uses long throughout, with the same
                // DBNull guard per column.
                if (this.DicBools[ColumnName.EBidKeyword.ClickWx])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ClickWx)];
                    if (val != DBNull.Value)
                        info.SetClickWx((long)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.ClickBtnWx])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ClickBtnWx)];
                    if (val != DBNull.Value)
                        info.SetClickBtnWx((long)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.CopyWx])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.CopyWx)];
                    if (val != DBNull.Value)
                        info.SetCopyWx((long)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.OpenWx])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.OpenWx)];
                    if (val != DBNull.Value)
                        info.SetOpenWx((long)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.ScanWx])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ScanWx)];
                    if (val != DBNull.Value)
                        info.SetScanWx((long)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.Submit])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Submit)];
                    if (val != DBNull.Value)
                        info.SetSubmit((long)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.Phone])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Phone)];
                    if (val != DBNull.Value)
                        info.SetPhone((long)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.Download])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Download)];
                    if (val != DBNull.Value)
                        info.SetDownload((long)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.Register])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Register)];
                    if (val != DBNull.Value)
                        info.SetRegister((long)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.Login])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Login)];
                    if (val != DBNull.Value)
                        info.SetLogin((long)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.Dialogue])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Dialogue)];
                    if (val != DBNull.Value)
                        info.SetDialogue((long)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.Cart])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Cart)];
                    if (val != DBNull.Value)
                        info.SetCart((long)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.Order])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Order)];
                    if (val != DBNull.Value)
                        info.SetOrder((long)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.Payment])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Payment)];
                    if (val != DBNull.Value)
                        info.SetPayment((long)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.Signup])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Signup)];
                    if (val != DBNull.Value)
                        info.SetSignup((long)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.Activity])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Activity)];
                    if (val != DBNull.Value)
                        info.SetActivity((long)val);
                }
                // The three numbered conversion counters are distinct columns with identical
                // handling.
                if (this.DicBools[ColumnName.EBidKeyword.TConv1])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.TConv1)];
                    if (val != DBNull.Value)
                        info.SetTConv1((long)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.TConv2])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.TConv2)];
                    if (val != DBNull.Value)
                        info.SetTConv2((long)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.TConv3])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.TConv3)];
                    if (val != DBNull.Value)
                        info.SetTConv3((long)val);
                }
                // The matching per-action costs begin here. Each is a double column read on its
                // own, with no link to its count enforced in this method.
                if (this.DicBools[ColumnName.EBidKeyword.ClickWxCost])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ClickWxCost)];
                    if (val != DBNull.Value)
                        info.SetClickWxCost((double)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.ClickBtnWxCost])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ClickBtnWxCost)];
                    if (val != DBNull.Value)
                        info.SetClickBtnWxCost((double)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.CopyWxCost])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.CopyWxCost)];
                    if (val != DBNull.Value)
                        info.SetCopyWxCost((double)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.OpenWxCost])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.OpenWxCost)];
                    if (val != DBNull.Value)
                        info.SetOpenWxCost((double)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.ScanWxCost])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ScanWxCost)];
                    if (val != DBNull.Value)
                        info.SetScanWxCost((double)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.SubmitCost])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SubmitCost)];
                    if (val != DBNull.Value)
                        info.SetSubmitCost((double)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.PhoneCost])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PhoneCost)];
                    if (val != DBNull.Value)
                        info.SetPhoneCost((double)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.DownloadCost])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.DownloadCost)];
                    if (val != DBNull.Value)
                        info.SetDownloadCost((double)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.RegisterCost])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.RegisterCost)];
                    if (val != DBNull.Value)
                        info.SetRegisterCost((double)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.LoginCost])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.LoginCost)];
                    if (val != DBNull.Value)
                        info.SetLoginCost((double)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.DialogueCost])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.DialogueCost)];
                    if (val != DBNull.Value)
                        info.SetDialogueCost((double)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.CartCost])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.CartCost)];
                    if (val != DBNull.Value)
                        info.SetCartCost((double)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.OrderCost])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.OrderCost)];
                    if (val != DBNull.Value)
                        info.SetOrderCost((double)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.PaymentCost])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PaymentCost)];
                    if (val != DBNull.Value)
                        info.SetPaymentCost((double)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.SignupCost])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.SignupCost)];
                    if (val != DBNull.Value)
                        info.SetSignupCost((double)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.ActivityCost])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.ActivityCost)];
                    if (val != DBNull.Value)
                        info.SetActivityCost((double)val);
                }
                // The numbered cost columns mirror TConv1 to TConv3 above: double, flag-guarded
                // and NULL-skipping.
                if (this.DicBools[ColumnName.EBidKeyword.TConv1Cost])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.TConv1Cost)];
                    if (val != DBNull.Value)
                        info.SetTConv1Cost((double)val);
                }
                if (this.DicBools[ColumnName.EBidKeyword.TConv2Cost])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.TConv2Cost)];
                    if (val != DBNull.Value)
                        info.SetTConv2Cost((double)val);
                }
                // This is the last guarded column. Any column not handled in this chain is ignored
                // even if the query selects it.
                if (this.DicBools[ColumnName.EBidKeyword.TConv3Cost])
                {
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.TConv3Cost)];
                    if (val != DBNull.Value)
                        info.SetTConv3Cost((double)val);
                }
                #endregion
                // The object is added even when every flag was false or every value NULL, so the
                // list length always equals the row count.
                list.Add(info);
            }
        }
        #endregion
    }
}
