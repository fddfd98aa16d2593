using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidSqlite;
using Pro.BidSogou.DBFactory;
using Pro.Bidding.Enum;
using Pro.BidSogou.Enum;
using Pro.BidSogou.BidManager.Enum;
using MBidKeyword = Pro.BidSogou.Model.BidData.MBidKeyword;
using EBidKeyword = Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword;

namespace Pro.BidSogou.Dal.BidData
{
    // 这些代码是机械性输出的 请不要修改
    /// <summary>
    /// 表：BidKeyword 数据访问基类。列名即 ColumnName 枚举的成员名，值一律以参数传入；每个方法先确认本库的搜狗表已建（SogouSchema）。
    /// </summary>
    public partial class DBidKeywordBase : DBSqliteManager
    {
        /// <summary>
        /// 获取一个 Insert 的Command（全部列）
        /// </summary>
        public virtual ICommand GetInsertCommand(DbConnection connection, MBidKeyword model)
        {
            SogouSchema.Ensure(connection);
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            string sqlText = "insert into [BidKeyword]([KeywordID],[AccountID],[PlanID],[GroupID],[Keyword],[KRepeatTag],[Pause],[OnlineStatus],[MobileOnlineStatus],[MobileQuality],[PCQuality],[MatchType],[InitPCPrice],[PCPrice],[InitMobilePrice],[MobilePrice],[PriceChange],[PriceRatioType],[PriceRatio],[RCost],[RCpc],[RClick],[RImpression],[RCtr],[KeywordLength],[AccountName],[PlanName],[GroupName],[Visiturl],[Pinyin],[CreateTime],[UpdateTime],[MobileVisiturl],[Tabs],[Conv],[ConvCost],[Conversation],[SumConversation],[Customer],[SumCustomer],[Message],[SumMessage],[ConversationCost],[SumConversationCost],[CustomerCost],[SumCustomerCost],[MessageCost],[SumMessageCost],[Itr],[Car],[Wsr],[AvgRank],[ClickWx],[ClickBtnWx],[CopyWx],[OpenWx],[ScanWx],[Submit],[Phone],[Download],[Register],[Login],[Dialogue],[Cart],[Order],[Payment],[Signup],[Activity],[TConv1],[TConv2],[TConv3],[ClickWxCost],[ClickBtnWxCost],[CopyWxCost],[OpenWxCost],[ScanWxCost],[SubmitCost],[PhoneCost],[DownloadCost],[RegisterCost],[LoginCost],[DialogueCost],[CartCost],[OrderCost],[PaymentCost],[SignupCost],[ActivityCost],[TConv1Cost],[TConv2Cost],[TConv3Cost]) values (@KeywordID,@AccountID,@PlanID,@GroupID,@Keyword,@KRepeatTag,@Pause,@OnlineStatus,@MobileOnlineStatus,@MobileQuality,@PCQuality,@MatchType,@InitPCPrice,@PCPrice,@InitMobilePrice,@MobilePrice,@PriceChange,@PriceRatioType,@PriceRatio,@RCost,@RCpc,@RClick,@RImpression,@RCtr,@KeywordLength,@AccountName,@PlanName,@GroupName,@Visiturl,@Pinyin,@CreateTime,@UpdateTime,@MobileVisiturl,@Tabs,@Conv,@ConvCost,@Conversation,@SumConversation,@Customer,@SumCustomer,@Message,@SumMessage,@ConversationCost,@SumConversationCost,@CustomerCost,@SumCustomerCost,@MessageCost,@SumMessageCost,@Itr,@Car,@Wsr,@AvgRank,@ClickWx,@ClickBtnWx,@CopyWx,@OpenWx,@ScanWx,@Submit,@Phone,@Download,@Register,@Login,@Dialogue,@Cart,@Order,@Payment,@Signup,@Activity,@TConv1,@TConv2,@TConv3,@ClickWxCost,@ClickBtnWxCost,@CopyWxCost,@OpenWxCost,@ScanWxCost,@SubmitCost,@PhoneCost,@DownloadCost,@RegisterCost,@LoginCost,@DialogueCost,@CartCost,@OrderCost,@PaymentCost,@SignupCost,@ActivityCost,@TConv1Cost,@TConv2Cost,@TConv3Cost)";
            paramList.Add(new SQLiteParameter() { ParameterName = "KeywordID", Value = model.KeywordID });
            paramList.Add(new SQLiteParameter() { ParameterName = "AccountID", Value = model.AccountID });
            paramList.Add(new SQLiteParameter() { ParameterName = "PlanID", Value = model.PlanID });
            paramList.Add(new SQLiteParameter() { ParameterName = "GroupID", Value = model.GroupID });
            paramList.Add(new SQLiteParameter() { ParameterName = "Keyword", Value = model.Keyword });
            paramList.Add(new SQLiteParameter() { ParameterName = "KRepeatTag", Value = model.KRepeatTag });
            paramList.Add(new SQLiteParameter() { ParameterName = "Pause", Value = (int)model.Pause });
            paramList.Add(new SQLiteParameter() { ParameterName = "OnlineStatus", Value = (int)model.OnlineStatus });
            paramList.Add(new SQLiteParameter() { ParameterName = "MobileOnlineStatus", Value = model.MobileOnlineStatus });
            paramList.Add(new SQLiteParameter() { ParameterName = "MobileQuality", Value = model.MobileQuality });
            paramList.Add(new SQLiteParameter() { ParameterName = "PCQuality", Value = model.PCQuality });
            paramList.Add(new SQLiteParameter() { ParameterName = "MatchType", Value = (int)model.MatchType });
            paramList.Add(new SQLiteParameter() { ParameterName = "InitPCPrice", Value = model.InitPCPrice });
            paramList.Add(new SQLiteParameter() { ParameterName = "PCPrice", Value = model.PCPrice });
            paramList.Add(new SQLiteParameter() { ParameterName = "InitMobilePrice", Value = model.InitMobilePrice });
            paramList.Add(new SQLiteParameter() { ParameterName = "MobilePrice", Value = model.MobilePrice });
            paramList.Add(new SQLiteParameter() { ParameterName = "PriceChange", Value = model.PriceChange });
            paramList.Add(new SQLiteParameter() { ParameterName = "PriceRatioType", Value = (int)model.PriceRatioType });
            paramList.Add(new SQLiteParameter() { ParameterName = "PriceRatio", Value = model.PriceRatio });
            paramList.Add(new SQLiteParameter() { ParameterName = "RCost", Value = model.RCost });
            paramList.Add(new SQLiteParameter() { ParameterName = "RCpc", Value = model.RCpc });
            paramList.Add(new SQLiteParameter() { ParameterName = "RClick", Value = model.RClick });
            paramList.Add(new SQLiteParameter() { ParameterName = "RImpression", Value = model.RImpression });
            paramList.Add(new SQLiteParameter() { ParameterName = "RCtr", Value = model.RCtr });
            paramList.Add(new SQLiteParameter() { ParameterName = "KeywordLength", Value = model.KeywordLength });
            paramList.Add(new SQLiteParameter() { ParameterName = "AccountName", Value = model.AccountName });
            paramList.Add(new SQLiteParameter() { ParameterName = "PlanName", Value = model.PlanName });
            paramList.Add(new SQLiteParameter() { ParameterName = "GroupName", Value = model.GroupName });
            paramList.Add(new SQLiteParameter() { ParameterName = "Visiturl", Value = model.Visiturl });
            paramList.Add(new SQLiteParameter() { ParameterName = "Pinyin", Value = model.Pinyin });
            paramList.Add(new SQLiteParameter() { ParameterName = "CreateTime", Value = model.CreateTime });
            paramList.Add(new SQLiteParameter() { ParameterName = "UpdateTime", Value = model.UpdateTime });
            paramList.Add(new SQLiteParameter() { ParameterName = "MobileVisiturl", Value = model.MobileVisiturl });
            paramList.Add(new SQLiteParameter() { ParameterName = "Tabs", Value = model.Tabs });
            paramList.Add(new SQLiteParameter() { ParameterName = "Conv", Value = model.Conv });
            paramList.Add(new SQLiteParameter() { ParameterName = "ConvCost", Value = model.ConvCost });
            paramList.Add(new SQLiteParameter() { ParameterName = "Conversation", Value = model.Conversation });
            paramList.Add(new SQLiteParameter() { ParameterName = "SumConversation", Value = model.SumConversation });
            paramList.Add(new SQLiteParameter() { ParameterName = "Customer", Value = model.Customer });
            paramList.Add(new SQLiteParameter() { ParameterName = "SumCustomer", Value = model.SumCustomer });
            paramList.Add(new SQLiteParameter() { ParameterName = "Message", Value = model.Message });
            paramList.Add(new SQLiteParameter() { ParameterName = "SumMessage", Value = model.SumMessage });
            paramList.Add(new SQLiteParameter() { ParameterName = "ConversationCost", Value = model.ConversationCost });
            paramList.Add(new SQLiteParameter() { ParameterName = "SumConversationCost", Value = model.SumConversationCost });
            paramList.Add(new SQLiteParameter() { ParameterName = "CustomerCost", Value = model.CustomerCost });
            paramList.Add(new SQLiteParameter() { ParameterName = "SumCustomerCost", Value = model.SumCustomerCost });
            paramList.Add(new SQLiteParameter() { ParameterName = "MessageCost", Value = model.MessageCost });
            paramList.Add(new SQLiteParameter() { ParameterName = "SumMessageCost", Value = model.SumMessageCost });
            paramList.Add(new SQLiteParameter() { ParameterName = "Itr", Value = model.Itr });
            paramList.Add(new SQLiteParameter() { ParameterName = "Car", Value = model.Car });
            paramList.Add(new SQLiteParameter() { ParameterName = "Wsr", Value = model.Wsr });
            paramList.Add(new SQLiteParameter() { ParameterName = "AvgRank", Value = model.AvgRank });
            paramList.Add(new SQLiteParameter() { ParameterName = "ClickWx", Value = model.ClickWx });
            paramList.Add(new SQLiteParameter() { ParameterName = "ClickBtnWx", Value = model.ClickBtnWx });
            paramList.Add(new SQLiteParameter() { ParameterName = "CopyWx", Value = model.CopyWx });
            paramList.Add(new SQLiteParameter() { ParameterName = "OpenWx", Value = model.OpenWx });
            paramList.Add(new SQLiteParameter() { ParameterName = "ScanWx", Value = model.ScanWx });
            paramList.Add(new SQLiteParameter() { ParameterName = "Submit", Value = model.Submit });
            paramList.Add(new SQLiteParameter() { ParameterName = "Phone", Value = model.Phone });
            paramList.Add(new SQLiteParameter() { ParameterName = "Download", Value = model.Download });
            paramList.Add(new SQLiteParameter() { ParameterName = "Register", Value = model.Register });
            paramList.Add(new SQLiteParameter() { ParameterName = "Login", Value = model.Login });
            paramList.Add(new SQLiteParameter() { ParameterName = "Dialogue", Value = model.Dialogue });
            paramList.Add(new SQLiteParameter() { ParameterName = "Cart", Value = model.Cart });
            paramList.Add(new SQLiteParameter() { ParameterName = "Order", Value = model.Order });
            paramList.Add(new SQLiteParameter() { ParameterName = "Payment", Value = model.Payment });
            paramList.Add(new SQLiteParameter() { ParameterName = "Signup", Value = model.Signup });
            paramList.Add(new SQLiteParameter() { ParameterName = "Activity", Value = model.Activity });
            paramList.Add(new SQLiteParameter() { ParameterName = "TConv1", Value = model.TConv1 });
            paramList.Add(new SQLiteParameter() { ParameterName = "TConv2", Value = model.TConv2 });
            paramList.Add(new SQLiteParameter() { ParameterName = "TConv3", Value = model.TConv3 });
            paramList.Add(new SQLiteParameter() { ParameterName = "ClickWxCost", Value = model.ClickWxCost });
            paramList.Add(new SQLiteParameter() { ParameterName = "ClickBtnWxCost", Value = model.ClickBtnWxCost });
            paramList.Add(new SQLiteParameter() { ParameterName = "CopyWxCost", Value = model.CopyWxCost });
            paramList.Add(new SQLiteParameter() { ParameterName = "OpenWxCost", Value = model.OpenWxCost });
            paramList.Add(new SQLiteParameter() { ParameterName = "ScanWxCost", Value = model.ScanWxCost });
            paramList.Add(new SQLiteParameter() { ParameterName = "SubmitCost", Value = model.SubmitCost });
            paramList.Add(new SQLiteParameter() { ParameterName = "PhoneCost", Value = model.PhoneCost });
            paramList.Add(new SQLiteParameter() { ParameterName = "DownloadCost", Value = model.DownloadCost });
            paramList.Add(new SQLiteParameter() { ParameterName = "RegisterCost", Value = model.RegisterCost });
            paramList.Add(new SQLiteParameter() { ParameterName = "LoginCost", Value = model.LoginCost });
            paramList.Add(new SQLiteParameter() { ParameterName = "DialogueCost", Value = model.DialogueCost });
            paramList.Add(new SQLiteParameter() { ParameterName = "CartCost", Value = model.CartCost });
            paramList.Add(new SQLiteParameter() { ParameterName = "OrderCost", Value = model.OrderCost });
            paramList.Add(new SQLiteParameter() { ParameterName = "PaymentCost", Value = model.PaymentCost });
            paramList.Add(new SQLiteParameter() { ParameterName = "SignupCost", Value = model.SignupCost });
            paramList.Add(new SQLiteParameter() { ParameterName = "ActivityCost", Value = model.ActivityCost });
            paramList.Add(new SQLiteParameter() { ParameterName = "TConv1Cost", Value = model.TConv1Cost });
            paramList.Add(new SQLiteParameter() { ParameterName = "TConv2Cost", Value = model.TConv2Cost });
            paramList.Add(new SQLiteParameter() { ParameterName = "TConv3Cost", Value = model.TConv3Cost });
            return new ICommand() { Connection = connection, SqlText = sqlText, Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 获取一个 Update 的Command：只写 Is 标记为已赋值的列；wheres 为空时按 KeywordID 更新本行。
        /// 没有要写的列时返回一条不改动任何行的 select。
        /// </summary>
        public virtual ICommand GetUpdateCommand(DbConnection connection, MBidKeyword model, List<SqlWhere> wheres)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString(2048);
            bool hasData = false;
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append("update [BidKeyword] set ");
            if (model.IsAccountID)
            {
                hasData = true;
                sqlText.Append(" [AccountID] =@AccountID ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "AccountID", Value = model.AccountID });
            }
            if (model.IsPlanID)
            {
                hasData = true;
                sqlText.Append(" [PlanID] =@PlanID ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "PlanID", Value = model.PlanID });
            }
            if (model.IsGroupID)
            {
                hasData = true;
                sqlText.Append(" [GroupID] =@GroupID ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "GroupID", Value = model.GroupID });
            }
            if (model.IsKeyword)
            {
                hasData = true;
                sqlText.Append(" [Keyword] =@Keyword ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Keyword", Value = model.Keyword });
            }
            if (model.IsKRepeatTag)
            {
                hasData = true;
                sqlText.Append(" [KRepeatTag] =@KRepeatTag ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "KRepeatTag", Value = model.KRepeatTag });
            }
            if (model.IsPause)
            {
                hasData = true;
                sqlText.Append(" [Pause] =@Pause ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Pause", Value = (int)model.Pause });
            }
            if (model.IsOnlineStatus)
            {
                hasData = true;
                sqlText.Append(" [OnlineStatus] =@OnlineStatus ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "OnlineStatus", Value = (int)model.OnlineStatus });
            }
            if (model.IsMobileOnlineStatus)
            {
                hasData = true;
                sqlText.Append(" [MobileOnlineStatus] =@MobileOnlineStatus ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "MobileOnlineStatus", Value = model.MobileOnlineStatus });
            }
            if (model.IsMobileQuality)
            {
                hasData = true;
                sqlText.Append(" [MobileQuality] =@MobileQuality ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "MobileQuality", Value = model.MobileQuality });
            }
            if (model.IsPCQuality)
            {
                hasData = true;
                sqlText.Append(" [PCQuality] =@PCQuality ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "PCQuality", Value = model.PCQuality });
            }
            if (model.IsMatchType)
            {
                hasData = true;
                sqlText.Append(" [MatchType] =@MatchType ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "MatchType", Value = (int)model.MatchType });
            }
            if (model.IsInitPCPrice)
            {
                hasData = true;
                sqlText.Append(" [InitPCPrice] =@InitPCPrice ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "InitPCPrice", Value = model.InitPCPrice });
            }
            if (model.IsPCPrice)
            {
                hasData = true;
                sqlText.Append(" [PCPrice] =@PCPrice ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "PCPrice", Value = model.PCPrice });
            }
            if (model.IsInitMobilePrice)
            {
                hasData = true;
                sqlText.Append(" [InitMobilePrice] =@InitMobilePrice ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "InitMobilePrice", Value = model.InitMobilePrice });
            }
            if (model.IsMobilePrice)
            {
                hasData = true;
                sqlText.Append(" [MobilePrice] =@MobilePrice ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "MobilePrice", Value = model.MobilePrice });
            }
            if (model.IsPriceChange)
            {
                hasData = true;
                sqlText.Append(" [PriceChange] =@PriceChange ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "PriceChange", Value = model.PriceChange });
            }
            if (model.IsPriceRatioType)
            {
                hasData = true;
                sqlText.Append(" [PriceRatioType] =@PriceRatioType ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "PriceRatioType", Value = (int)model.PriceRatioType });
            }
            if (model.IsPriceRatio)
            {
                hasData = true;
                sqlText.Append(" [PriceRatio] =@PriceRatio ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "PriceRatio", Value = model.PriceRatio });
            }
            if (model.IsRCost)
            {
                hasData = true;
                sqlText.Append(" [RCost] =@RCost ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "RCost", Value = model.RCost });
            }
            if (model.IsRCpc)
            {
                hasData = true;
                sqlText.Append(" [RCpc] =@RCpc ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "RCpc", Value = model.RCpc });
            }
            if (model.IsRClick)
            {
                hasData = true;
                sqlText.Append(" [RClick] =@RClick ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "RClick", Value = model.RClick });
            }
            if (model.IsRImpression)
            {
                hasData = true;
                sqlText.Append(" [RImpression] =@RImpression ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "RImpression", Value = model.RImpression });
            }
            if (model.IsRCtr)
            {
                hasData = true;
                sqlText.Append(" [RCtr] =@RCtr ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "RCtr", Value = model.RCtr });
            }
            if (model.IsKeywordLength)
            {
                hasData = true;
                sqlText.Append(" [KeywordLength] =@KeywordLength ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "KeywordLength", Value = model.KeywordLength });
            }
            if (model.IsAccountName)
            {
                hasData = true;
                sqlText.Append(" [AccountName] =@AccountName ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "AccountName", Value = model.AccountName });
            }
            if (model.IsPlanName)
            {
                hasData = true;
                sqlText.Append(" [PlanName] =@PlanName ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "PlanName", Value = model.PlanName });
            }
            if (model.IsGroupName)
            {
                hasData = true;
                sqlText.Append(" [GroupName] =@GroupName ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "GroupName", Value = model.GroupName });
            }
            if (model.IsVisiturl)
            {
                hasData = true;
                sqlText.Append(" [Visiturl] =@Visiturl ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Visiturl", Value = model.Visiturl });
            }
            if (model.IsPinyin)
            {
                hasData = true;
                sqlText.Append(" [Pinyin] =@Pinyin ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Pinyin", Value = model.Pinyin });
            }
            if (model.IsCreateTime)
            {
                hasData = true;
                sqlText.Append(" [CreateTime] =@CreateTime ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "CreateTime", Value = model.CreateTime });
            }
            if (model.IsUpdateTime)
            {
                hasData = true;
                sqlText.Append(" [UpdateTime] =@UpdateTime ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "UpdateTime", Value = model.UpdateTime });
            }
            if (model.IsMobileVisiturl)
            {
                hasData = true;
                sqlText.Append(" [MobileVisiturl] =@MobileVisiturl ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "MobileVisiturl", Value = model.MobileVisiturl });
            }
            if (model.IsTabs)
            {
                hasData = true;
                sqlText.Append(" [Tabs] =@Tabs ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Tabs", Value = model.Tabs });
            }
            if (model.IsConv)
            {
                hasData = true;
                sqlText.Append(" [Conv] =@Conv ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Conv", Value = model.Conv });
            }
            if (model.IsConvCost)
            {
                hasData = true;
                sqlText.Append(" [ConvCost] =@ConvCost ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "ConvCost", Value = model.ConvCost });
            }
            if (model.IsConversation)
            {
                hasData = true;
                sqlText.Append(" [Conversation] =@Conversation ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Conversation", Value = model.Conversation });
            }
            if (model.IsSumConversation)
            {
                hasData = true;
                sqlText.Append(" [SumConversation] =@SumConversation ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "SumConversation", Value = model.SumConversation });
            }
            if (model.IsCustomer)
            {
                hasData = true;
                sqlText.Append(" [Customer] =@Customer ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Customer", Value = model.Customer });
            }
            if (model.IsSumCustomer)
            {
                hasData = true;
                sqlText.Append(" [SumCustomer] =@SumCustomer ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "SumCustomer", Value = model.SumCustomer });
            }
            if (model.IsMessage)
            {
                hasData = true;
                sqlText.Append(" [Message] =@Message ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Message", Value = model.Message });
            }
            if (model.IsSumMessage)
            {
                hasData = true;
                sqlText.Append(" [SumMessage] =@SumMessage ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "SumMessage", Value = model.SumMessage });
            }
            if (model.IsConversationCost)
            {
                hasData = true;
                sqlText.Append(" [ConversationCost] =@ConversationCost ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "ConversationCost", Value = model.ConversationCost });
            }
            if (model.IsSumConversationCost)
            {
                hasData = true;
                sqlText.Append(" [SumConversationCost] =@SumConversationCost ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "SumConversationCost", Value = model.SumConversationCost });
            }
            if (model.IsCustomerCost)
            {
                hasData = true;
                sqlText.Append(" [CustomerCost] =@CustomerCost ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "CustomerCost", Value = model.CustomerCost });
            }
            if (model.IsSumCustomerCost)
            {
                hasData = true;
                sqlText.Append(" [SumCustomerCost] =@SumCustomerCost ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "SumCustomerCost", Value = model.SumCustomerCost });
            }
            if (model.IsMessageCost)
            {
                hasData = true;
                sqlText.Append(" [MessageCost] =@MessageCost ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "MessageCost", Value = model.MessageCost });
            }
            if (model.IsSumMessageCost)
            {
                hasData = true;
                sqlText.Append(" [SumMessageCost] =@SumMessageCost ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "SumMessageCost", Value = model.SumMessageCost });
            }
            if (model.IsItr)
            {
                hasData = true;
                sqlText.Append(" [Itr] =@Itr ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Itr", Value = model.Itr });
            }
            if (model.IsCar)
            {
                hasData = true;
                sqlText.Append(" [Car] =@Car ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Car", Value = model.Car });
            }
            if (model.IsWsr)
            {
                hasData = true;
                sqlText.Append(" [Wsr] =@Wsr ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Wsr", Value = model.Wsr });
            }
            if (model.IsAvgRank)
            {
                hasData = true;
                sqlText.Append(" [AvgRank] =@AvgRank ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "AvgRank", Value = model.AvgRank });
            }
            if (model.IsClickWx)
            {
                hasData = true;
                sqlText.Append(" [ClickWx] =@ClickWx ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "ClickWx", Value = model.ClickWx });
            }
            if (model.IsClickBtnWx)
            {
                hasData = true;
                sqlText.Append(" [ClickBtnWx] =@ClickBtnWx ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "ClickBtnWx", Value = model.ClickBtnWx });
            }
            if (model.IsCopyWx)
            {
                hasData = true;
                sqlText.Append(" [CopyWx] =@CopyWx ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "CopyWx", Value = model.CopyWx });
            }
            if (model.IsOpenWx)
            {
                hasData = true;
                sqlText.Append(" [OpenWx] =@OpenWx ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "OpenWx", Value = model.OpenWx });
            }
            if (model.IsScanWx)
            {
                hasData = true;
                sqlText.Append(" [ScanWx] =@ScanWx ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "ScanWx", Value = model.ScanWx });
            }
            if (model.IsSubmit)
            {
                hasData = true;
                sqlText.Append(" [Submit] =@Submit ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Submit", Value = model.Submit });
            }
            if (model.IsPhone)
            {
                hasData = true;
                sqlText.Append(" [Phone] =@Phone ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Phone", Value = model.Phone });
            }
            if (model.IsDownload)
            {
                hasData = true;
                sqlText.Append(" [Download] =@Download ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Download", Value = model.Download });
            }
            if (model.IsRegister)
            {
                hasData = true;
                sqlText.Append(" [Register] =@Register ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Register", Value = model.Register });
            }
            if (model.IsLogin)
            {
                hasData = true;
                sqlText.Append(" [Login] =@Login ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Login", Value = model.Login });
            }
            if (model.IsDialogue)
            {
                hasData = true;
                sqlText.Append(" [Dialogue] =@Dialogue ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Dialogue", Value = model.Dialogue });
            }
            if (model.IsCart)
            {
                hasData = true;
                sqlText.Append(" [Cart] =@Cart ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Cart", Value = model.Cart });
            }
            if (model.IsOrder)
            {
                hasData = true;
                sqlText.Append(" [Order] =@Order ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Order", Value = model.Order });
            }
            if (model.IsPayment)
            {
                hasData = true;
                sqlText.Append(" [Payment] =@Payment ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Payment", Value = model.Payment });
            }
            if (model.IsSignup)
            {
                hasData = true;
                sqlText.Append(" [Signup] =@Signup ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Signup", Value = model.Signup });
            }
            if (model.IsActivity)
            {
                hasData = true;
                sqlText.Append(" [Activity] =@Activity ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Activity", Value = model.Activity });
            }
            if (model.IsTConv1)
            {
                hasData = true;
                sqlText.Append(" [TConv1] =@TConv1 ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "TConv1", Value = model.TConv1 });
            }
            if (model.IsTConv2)
            {
                hasData = true;
                sqlText.Append(" [TConv2] =@TConv2 ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "TConv2", Value = model.TConv2 });
            }
            if (model.IsTConv3)
            {
                hasData = true;
                sqlText.Append(" [TConv3] =@TConv3 ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "TConv3", Value = model.TConv3 });
            }
            if (model.IsClickWxCost)
            {
                hasData = true;
                sqlText.Append(" [ClickWxCost] =@ClickWxCost ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "ClickWxCost", Value = model.ClickWxCost });
            }
            if (model.IsClickBtnWxCost)
            {
                hasData = true;
                sqlText.Append(" [ClickBtnWxCost] =@ClickBtnWxCost ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "ClickBtnWxCost", Value = model.ClickBtnWxCost });
            }
            if (model.IsCopyWxCost)
            {
                hasData = true;
                sqlText.Append(" [CopyWxCost] =@CopyWxCost ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "CopyWxCost", Value = model.CopyWxCost });
            }
            if (model.IsOpenWxCost)
            {
                hasData = true;
                sqlText.Append(" [OpenWxCost] =@OpenWxCost ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "OpenWxCost", Value = model.OpenWxCost });
            }
            if (model.IsScanWxCost)
            {
                hasData = true;
                sqlText.Append(" [ScanWxCost] =@ScanWxCost ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "ScanWxCost", Value = model.ScanWxCost });
            }
            if (model.IsSubmitCost)
            {
                hasData = true;
                sqlText.Append(" [SubmitCost] =@SubmitCost ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "SubmitCost", Value = model.SubmitCost });
            }
            if (model.IsPhoneCost)
            {
                hasData = true;
                sqlText.Append(" [PhoneCost] =@PhoneCost ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "PhoneCost", Value = model.PhoneCost });
            }
            if (model.IsDownloadCost)
            {
                hasData = true;
                sqlText.Append(" [DownloadCost] =@DownloadCost ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "DownloadCost", Value = model.DownloadCost });
            }
            if (model.IsRegisterCost)
            {
                hasData = true;
                sqlText.Append(" [RegisterCost] =@RegisterCost ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "RegisterCost", Value = model.RegisterCost });
            }
            if (model.IsLoginCost)
            {
                hasData = true;
                sqlText.Append(" [LoginCost] =@LoginCost ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "LoginCost", Value = model.LoginCost });
            }
            if (model.IsDialogueCost)
            {
                hasData = true;
                sqlText.Append(" [DialogueCost] =@DialogueCost ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "DialogueCost", Value = model.DialogueCost });
            }
            if (model.IsCartCost)
            {
                hasData = true;
                sqlText.Append(" [CartCost] =@CartCost ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "CartCost", Value = model.CartCost });
            }
            if (model.IsOrderCost)
            {
                hasData = true;
                sqlText.Append(" [OrderCost] =@OrderCost ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "OrderCost", Value = model.OrderCost });
            }
            if (model.IsPaymentCost)
            {
                hasData = true;
                sqlText.Append(" [PaymentCost] =@PaymentCost ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "PaymentCost", Value = model.PaymentCost });
            }
            if (model.IsSignupCost)
            {
                hasData = true;
                sqlText.Append(" [SignupCost] =@SignupCost ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "SignupCost", Value = model.SignupCost });
            }
            if (model.IsActivityCost)
            {
                hasData = true;
                sqlText.Append(" [ActivityCost] =@ActivityCost ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "ActivityCost", Value = model.ActivityCost });
            }
            if (model.IsTConv1Cost)
            {
                hasData = true;
                sqlText.Append(" [TConv1Cost] =@TConv1Cost ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "TConv1Cost", Value = model.TConv1Cost });
            }
            if (model.IsTConv2Cost)
            {
                hasData = true;
                sqlText.Append(" [TConv2Cost] =@TConv2Cost ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "TConv2Cost", Value = model.TConv2Cost });
            }
            if (model.IsTConv3Cost)
            {
                hasData = true;
                sqlText.Append(" [TConv3Cost] =@TConv3Cost ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "TConv3Cost", Value = model.TConv3Cost });
            }
            if (model.IsSnapShotPath)
            {
                hasData = true;
                sqlText.Append(" [SnapShotPath] =@SnapShotPath ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "SnapShotPath", Value = model.SnapShotPath });
            }
            if (model.IsMobileSnapShotPath)
            {
                hasData = true;
                sqlText.Append(" [MobileSnapShotPath] =@MobileSnapShotPath ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "MobileSnapShotPath", Value = model.MobileSnapShotPath });
            }
            if (!hasData)
                return new ICommand() { Connection = connection, SqlText = "select '0'" };
            sqlText.RemoveLast(" ,");
            if (wheres == null)
            {
                sqlText.Append(" where [KeywordID] =@key_KeywordID");
                paramList.Add(new SQLiteParameter() { ParameterName = "key_KeywordID", Value = model.KeywordID });
            }
            else
                MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            return new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 获取一个 Delete 的Command；wheres 为空时删除全部行。
        /// </summary>
        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append("delete from [BidKeyword] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            return new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 查询并返回List；只读取所选的列，DBNull 的列保持新对象的初值。
        /// </summary>
        public List<MBidKeyword> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EBidKeyword[] columns)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append(" select ");
            getColumnsStr(columns, sqlText);
            sqlText.Append(" from [BidKeyword] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            HashSet<EBidKeyword> selected = new HashSet<EBidKeyword>();
            foreach (EBidKeyword name in (columns == null || columns.Length == 0) ? (EBidKeyword[])System.Enum.GetValues(typeof(EBidKeyword)) : columns)
                selected.Add(name);
            List<MBidKeyword> list = new List<MBidKeyword>();
            GetDataReader(connection, new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() }, reader =>
            {
                while (reader.Read())
                {
                    MBidKeyword model = new MBidKeyword();
                    object obj = null;
                    if (selected.Contains(EBidKeyword.KeywordID))
                    {
                        obj = reader["KeywordID"];
                        if (obj != DBNull.Value) model.SetKeywordID(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeyword.AccountID))
                    {
                        obj = reader["AccountID"];
                        if (obj != DBNull.Value) model.SetAccountID(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeyword.PlanID))
                    {
                        obj = reader["PlanID"];
                        if (obj != DBNull.Value) model.SetPlanID(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeyword.GroupID))
                    {
                        obj = reader["GroupID"];
                        if (obj != DBNull.Value) model.SetGroupID(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeyword.Keyword))
                    {
                        obj = reader["Keyword"];
                        if (obj != DBNull.Value) model.SetKeyword(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidKeyword.KRepeatTag))
                    {
                        obj = reader["KRepeatTag"];
                        if (obj != DBNull.Value) model.SetKRepeatTag(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeyword.Pause))
                    {
                        obj = reader["Pause"];
                        if (obj != DBNull.Value) model.SetPause((Pro.BidSogou.Enum.SogouEnum.PauseStatus)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeyword.OnlineStatus))
                    {
                        obj = reader["OnlineStatus"];
                        if (obj != DBNull.Value) model.SetOnlineStatus((Pro.BidSogou.Enum.SogouEnum.OnlineStatus)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeyword.MobileOnlineStatus))
                    {
                        obj = reader["MobileOnlineStatus"];
                        if (obj != DBNull.Value) model.SetMobileOnlineStatus(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeyword.MobileQuality))
                    {
                        obj = reader["MobileQuality"];
                        if (obj != DBNull.Value) model.SetMobileQuality(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeyword.PCQuality))
                    {
                        obj = reader["PCQuality"];
                        if (obj != DBNull.Value) model.SetPCQuality(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeyword.MatchType))
                    {
                        obj = reader["MatchType"];
                        if (obj != DBNull.Value) model.SetMatchType((Pro.BidSogou.Enum.SogouEnum.MatchType)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeyword.InitPCPrice))
                    {
                        obj = reader["InitPCPrice"];
                        if (obj != DBNull.Value) model.SetInitPCPrice(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.PCPrice))
                    {
                        obj = reader["PCPrice"];
                        if (obj != DBNull.Value) model.SetPCPrice(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.InitMobilePrice))
                    {
                        obj = reader["InitMobilePrice"];
                        if (obj != DBNull.Value) model.SetInitMobilePrice(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.MobilePrice))
                    {
                        obj = reader["MobilePrice"];
                        if (obj != DBNull.Value) model.SetMobilePrice(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.PriceChange))
                    {
                        obj = reader["PriceChange"];
                        if (obj != DBNull.Value) model.SetPriceChange(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeyword.PriceRatioType))
                    {
                        obj = reader["PriceRatioType"];
                        if (obj != DBNull.Value) model.SetPriceRatioType((Pro.BidSogou.Enum.SogouEnum.PriceRatioType)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeyword.PriceRatio))
                    {
                        obj = reader["PriceRatio"];
                        if (obj != DBNull.Value) model.SetPriceRatio(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.RCost))
                    {
                        obj = reader["RCost"];
                        if (obj != DBNull.Value) model.SetRCost(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.RCpc))
                    {
                        obj = reader["RCpc"];
                        if (obj != DBNull.Value) model.SetRCpc(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.RClick))
                    {
                        obj = reader["RClick"];
                        if (obj != DBNull.Value) model.SetRClick(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeyword.RImpression))
                    {
                        obj = reader["RImpression"];
                        if (obj != DBNull.Value) model.SetRImpression(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeyword.RCtr))
                    {
                        obj = reader["RCtr"];
                        if (obj != DBNull.Value) model.SetRCtr(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.KeywordLength))
                    {
                        obj = reader["KeywordLength"];
                        if (obj != DBNull.Value) model.SetKeywordLength(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeyword.AccountName))
                    {
                        obj = reader["AccountName"];
                        if (obj != DBNull.Value) model.SetAccountName(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidKeyword.PlanName))
                    {
                        obj = reader["PlanName"];
                        if (obj != DBNull.Value) model.SetPlanName(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidKeyword.GroupName))
                    {
                        obj = reader["GroupName"];
                        if (obj != DBNull.Value) model.SetGroupName(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidKeyword.Visiturl))
                    {
                        obj = reader["Visiturl"];
                        if (obj != DBNull.Value) model.SetVisiturl(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidKeyword.Pinyin))
                    {
                        obj = reader["Pinyin"];
                        if (obj != DBNull.Value) model.SetPinyin(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidKeyword.CreateTime))
                    {
                        obj = reader["CreateTime"];
                        if (obj != DBNull.Value) model.SetCreateTime(Convert.ToDateTime(obj));
                    }
                    if (selected.Contains(EBidKeyword.UpdateTime))
                    {
                        obj = reader["UpdateTime"];
                        if (obj != DBNull.Value) model.SetUpdateTime(Convert.ToDateTime(obj));
                    }
                    if (selected.Contains(EBidKeyword.MobileVisiturl))
                    {
                        obj = reader["MobileVisiturl"];
                        if (obj != DBNull.Value) model.SetMobileVisiturl(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidKeyword.Tabs))
                    {
                        obj = reader["Tabs"];
                        if (obj != DBNull.Value) model.SetTabs(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeyword.Conv))
                    {
                        obj = reader["Conv"];
                        if (obj != DBNull.Value) model.SetConv(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeyword.ConvCost))
                    {
                        obj = reader["ConvCost"];
                        if (obj != DBNull.Value) model.SetConvCost(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.Conversation))
                    {
                        obj = reader["Conversation"];
                        if (obj != DBNull.Value) model.SetConversation(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeyword.SumConversation))
                    {
                        obj = reader["SumConversation"];
                        if (obj != DBNull.Value) model.SetSumConversation(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeyword.Customer))
                    {
                        obj = reader["Customer"];
                        if (obj != DBNull.Value) model.SetCustomer(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeyword.SumCustomer))
                    {
                        obj = reader["SumCustomer"];
                        if (obj != DBNull.Value) model.SetSumCustomer(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeyword.Message))
                    {
                        obj = reader["Message"];
                        if (obj != DBNull.Value) model.SetMessage(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeyword.SumMessage))
                    {
                        obj = reader["SumMessage"];
                        if (obj != DBNull.Value) model.SetSumMessage(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeyword.ConversationCost))
                    {
                        obj = reader["ConversationCost"];
                        if (obj != DBNull.Value) model.SetConversationCost(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.SumConversationCost))
                    {
                        obj = reader["SumConversationCost"];
                        if (obj != DBNull.Value) model.SetSumConversationCost(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.CustomerCost))
                    {
                        obj = reader["CustomerCost"];
                        if (obj != DBNull.Value) model.SetCustomerCost(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.SumCustomerCost))
                    {
                        obj = reader["SumCustomerCost"];
                        if (obj != DBNull.Value) model.SetSumCustomerCost(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.MessageCost))
                    {
                        obj = reader["MessageCost"];
                        if (obj != DBNull.Value) model.SetMessageCost(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.SumMessageCost))
                    {
                        obj = reader["SumMessageCost"];
                        if (obj != DBNull.Value) model.SetSumMessageCost(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.Itr))
                    {
                        obj = reader["Itr"];
                        if (obj != DBNull.Value) model.SetItr(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.Car))
                    {
                        obj = reader["Car"];
                        if (obj != DBNull.Value) model.SetCar(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.Wsr))
                    {
                        obj = reader["Wsr"];
                        if (obj != DBNull.Value) model.SetWsr(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.AvgRank))
                    {
                        obj = reader["AvgRank"];
                        if (obj != DBNull.Value) model.SetAvgRank(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.ClickWx))
                    {
                        obj = reader["ClickWx"];
                        if (obj != DBNull.Value) model.SetClickWx(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeyword.ClickBtnWx))
                    {
                        obj = reader["ClickBtnWx"];
                        if (obj != DBNull.Value) model.SetClickBtnWx(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeyword.CopyWx))
                    {
                        obj = reader["CopyWx"];
                        if (obj != DBNull.Value) model.SetCopyWx(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeyword.OpenWx))
                    {
                        obj = reader["OpenWx"];
                        if (obj != DBNull.Value) model.SetOpenWx(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeyword.ScanWx))
                    {
                        obj = reader["ScanWx"];
                        if (obj != DBNull.Value) model.SetScanWx(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeyword.Submit))
                    {
                        obj = reader["Submit"];
                        if (obj != DBNull.Value) model.SetSubmit(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeyword.Phone))
                    {
                        obj = reader["Phone"];
                        if (obj != DBNull.Value) model.SetPhone(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeyword.Download))
                    {
                        obj = reader["Download"];
                        if (obj != DBNull.Value) model.SetDownload(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeyword.Register))
                    {
                        obj = reader["Register"];
                        if (obj != DBNull.Value) model.SetRegister(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeyword.Login))
                    {
                        obj = reader["Login"];
                        if (obj != DBNull.Value) model.SetLogin(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeyword.Dialogue))
                    {
                        obj = reader["Dialogue"];
                        if (obj != DBNull.Value) model.SetDialogue(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeyword.Cart))
                    {
                        obj = reader["Cart"];
                        if (obj != DBNull.Value) model.SetCart(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeyword.Order))
                    {
                        obj = reader["Order"];
                        if (obj != DBNull.Value) model.SetOrder(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeyword.Payment))
                    {
                        obj = reader["Payment"];
                        if (obj != DBNull.Value) model.SetPayment(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeyword.Signup))
                    {
                        obj = reader["Signup"];
                        if (obj != DBNull.Value) model.SetSignup(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeyword.Activity))
                    {
                        obj = reader["Activity"];
                        if (obj != DBNull.Value) model.SetActivity(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeyword.TConv1))
                    {
                        obj = reader["TConv1"];
                        if (obj != DBNull.Value) model.SetTConv1(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeyword.TConv2))
                    {
                        obj = reader["TConv2"];
                        if (obj != DBNull.Value) model.SetTConv2(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeyword.TConv3))
                    {
                        obj = reader["TConv3"];
                        if (obj != DBNull.Value) model.SetTConv3(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeyword.ClickWxCost))
                    {
                        obj = reader["ClickWxCost"];
                        if (obj != DBNull.Value) model.SetClickWxCost(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.ClickBtnWxCost))
                    {
                        obj = reader["ClickBtnWxCost"];
                        if (obj != DBNull.Value) model.SetClickBtnWxCost(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.CopyWxCost))
                    {
                        obj = reader["CopyWxCost"];
                        if (obj != DBNull.Value) model.SetCopyWxCost(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.OpenWxCost))
                    {
                        obj = reader["OpenWxCost"];
                        if (obj != DBNull.Value) model.SetOpenWxCost(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.ScanWxCost))
                    {
                        obj = reader["ScanWxCost"];
                        if (obj != DBNull.Value) model.SetScanWxCost(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.SubmitCost))
                    {
                        obj = reader["SubmitCost"];
                        if (obj != DBNull.Value) model.SetSubmitCost(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.PhoneCost))
                    {
                        obj = reader["PhoneCost"];
                        if (obj != DBNull.Value) model.SetPhoneCost(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.DownloadCost))
                    {
                        obj = reader["DownloadCost"];
                        if (obj != DBNull.Value) model.SetDownloadCost(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.RegisterCost))
                    {
                        obj = reader["RegisterCost"];
                        if (obj != DBNull.Value) model.SetRegisterCost(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.LoginCost))
                    {
                        obj = reader["LoginCost"];
                        if (obj != DBNull.Value) model.SetLoginCost(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.DialogueCost))
                    {
                        obj = reader["DialogueCost"];
                        if (obj != DBNull.Value) model.SetDialogueCost(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.CartCost))
                    {
                        obj = reader["CartCost"];
                        if (obj != DBNull.Value) model.SetCartCost(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.OrderCost))
                    {
                        obj = reader["OrderCost"];
                        if (obj != DBNull.Value) model.SetOrderCost(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.PaymentCost))
                    {
                        obj = reader["PaymentCost"];
                        if (obj != DBNull.Value) model.SetPaymentCost(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.SignupCost))
                    {
                        obj = reader["SignupCost"];
                        if (obj != DBNull.Value) model.SetSignupCost(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.ActivityCost))
                    {
                        obj = reader["ActivityCost"];
                        if (obj != DBNull.Value) model.SetActivityCost(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.TConv1Cost))
                    {
                        obj = reader["TConv1Cost"];
                        if (obj != DBNull.Value) model.SetTConv1Cost(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.TConv2Cost))
                    {
                        obj = reader["TConv2Cost"];
                        if (obj != DBNull.Value) model.SetTConv2Cost(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.TConv3Cost))
                    {
                        obj = reader["TConv3Cost"];
                        if (obj != DBNull.Value) model.SetTConv3Cost(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeyword.SnapShotPath))
                    {
                        obj = reader["SnapShotPath"];
                        if (obj != DBNull.Value) model.SetSnapShotPath((string)obj);
                    }
                    if (selected.Contains(EBidKeyword.MobileSnapShotPath))
                    {
                        obj = reader["MobileSnapShotPath"];
                        if (obj != DBNull.Value) model.SetMobileSnapShotPath((string)obj);
                    }
                    list.Add(model);
                }
            });
            return list;
        }

    }
}
