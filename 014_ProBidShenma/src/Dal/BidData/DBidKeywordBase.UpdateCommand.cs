/*
 * Builds a parameterised SQLite UPDATE for the keyword table and writes only the columns whose
 * matching Is-flag is set on the given MBidKeyword. For each flagged column it appends a
 * "column=@column," pair to one MySqlString and adds a SQLiteParameter holding the model's value,
 * so the SET text and the parameter list grow together in the same fixed order. After the last
 * comma is trimmed and " where " is added, the row filter comes from the caller's SqlWhere list
 * through MySQLTools.GetWhere. When that list is null, the filter is MySQLTools.TimeWhere followed
 * by a KeywordID match. The result is returned as an ICommand and is not run here; with no flag
 * set, the returned command has empty SqlText.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidSqlite;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Dal.BidData
{
    public partial class DBidKeywordBase : DBSqliteManager
    {
        /// <summary>
        /// Returns only a description of the statement and does nothing with the connection except
        /// store it on the result. Each column has its own flag, so a caller can change one field
        /// without rewriting the rest of the row. When wheres is null, model.KeywordID picks the
        /// row and must name the target. When wheres is given, KeywordID is not read at all.
        /// Because the method is virtual, a subclass of this partial class can replace the whole
        /// build.
        /// </summary>
        public virtual ICommand GetUpdateCommand(DbConnection connection, MBidKeyword model, List<SqlWhere> wheres)
        {
            #region 判断标记

            // Every fragment goes into this one builder in order: the table clause, the flagged
            // SET pairs, the comma trim, " where " and the filter. The finished text is read out
            // once with ToString when the command is built.
            MySqlString sql = new MySqlString(2048);

            // Any flagged column sets this to true. It is the only thing that decides whether the
            // built statement is returned or replaced by an empty command. A model with every flag
            // false therefore never yields an UPDATE that has no assignments.
            bool isCommand = false;

            // Parameters are added in the same order as their placeholders appear in the text. The
            // flagged columns come first, then either the KeywordID parameter or whatever GetWhere
            // adds. Each placeholder is "@" plus the name stored on the matching parameter, so the
            // two strings must stay identical when a column block is edited or copied.
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            // The table name comes from the model's TableName constant and is wrapped in square
            // brackets, which SQLite accepts as identifier quoting. The trailing space keeps "set"
            // apart from the first column pair.
            sql.Append($"update [{MBidKeyword.TableName}] set ");
            // Comparing with true means a null flag counts as unset if the flags are nullable; for
            // a plain bool this is just the flag. AccountID, PlanID and GroupID each need their
            // own flag, and setting one never brings the others along.
            if (model.IsAccountID == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.AccountID)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.AccountID)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.AccountID)}", Value = model.AccountID });
            }
            // Every block here does the same three steps: record that a column was written, append
            // the pair with its trailing comma, and add a parameter named like the placeholder
            // without its "@". The block order fixes the pair order and the parameter order. Every
            // right-hand side is a parameter, so the order does not change the values stored.
            if (model.IsPlanID == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.PlanID)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.PlanID)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.PlanID)}", Value = model.PlanID });
            }
            if (model.IsGroupID == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.GroupID)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.GroupID)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.GroupID)}", Value = model.GroupID });
            }
            // The keyword text is bound exactly as the model holds it. Nothing here checks a null
            // or empty value before it goes into the parameter.
            if (model.IsKeyword == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.Keyword)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.Keyword)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.Keyword)}", Value = model.Keyword });
            }
            // KRepeatTag is bound without any conversion, like most columns here. The only columns
            // cast to int are Pause, OnlineStatus, MatchType and PriceRatioType.
            if (model.IsKRepeatTag == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.KRepeatTag)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.KRepeatTag)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.KRepeatTag)}", Value = model.KRepeatTag });
            }
            // Pause is cast to int, so the parameter carries the numeric value rather than the
            // field's own typed value. For example, a Pause whose underlying value is 1 binds as
            // the integer 1. A new column of the same kind needs the same cast to bind the same
            // way.
            if (model.IsPause == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.Pause)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.Pause)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.Pause)}", Value = (int)model.Pause });
            }
            // This is the same int cast as Pause. Its flag is independent, so the online status
            // can be written without touching the pause column, and the reverse.
            if (model.IsOnlineStatus == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.OnlineStatus)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.OnlineStatus)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.OnlineStatus)}", Value = (int)model.OnlineStatus });
            }
            // MobileQuality and the PCQuality block after it are bound uncast, each under its own
            // flag. Either can be updated while the other keeps its stored value.
            if (model.IsMobileQuality == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.MobileQuality)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.MobileQuality)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.MobileQuality)}", Value = model.MobileQuality });
            }
            if (model.IsPCQuality == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.PCQuality)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.PCQuality)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.PCQuality)}", Value = model.PCQuality });
            }
            // MatchType takes the same int cast as Pause and OnlineStatus, so the stored column
            // receives the numeric value of the model's field.
            if (model.IsMatchType == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.MatchType)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.MatchType)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.MatchType)}", Value = (int)model.MatchType });
            }
            // The initial and current prices are separate flags for both PC and mobile. Writing
            // PCPrice leaves InitPCPrice as stored unless IsInitPCPrice is also set. Every price
            // is bound as held on the model, with no rounding or range check here.
            if (model.IsInitPCPrice == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.InitPCPrice)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.InitPCPrice)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.InitPCPrice)}", Value = model.InitPCPrice });
            }
            if (model.IsPCPrice == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.PCPrice)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.PCPrice)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.PCPrice)}", Value = model.PCPrice });
            }
            if (model.IsInitMobilePrice == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.InitMobilePrice)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.InitMobilePrice)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.InitMobilePrice)}", Value = model.InitMobilePrice });
            }
            if (model.IsMobilePrice == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.MobilePrice)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.MobilePrice)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.MobilePrice)}", Value = model.MobilePrice });
            }
            // PriceChange, PriceRatioType and PriceRatio are three independent flags, and only
            // PriceRatioType gets the int cast. Nothing here ties a ratio to its type, so either
            // can be written alone.
            if (model.IsPriceChange == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.PriceChange)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.PriceChange)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.PriceChange)}", Value = model.PriceChange });
            }
            if (model.IsPriceRatioType == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.PriceRatioType)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.PriceRatioType)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.PriceRatioType)}", Value = (int)model.PriceRatioType });
            }
            if (model.IsPriceRatio == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.PriceRatio)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.PriceRatio)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.PriceRatio)}", Value = model.PriceRatio });
            }
            // RCost through RCtr are five independent flags bound uncast. No value is derived from
            // another here: RCtr is written from model.RCtr as it stands and is not recomputed
            // from RClick or RImpression.
            if (model.IsRCost == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.RCost)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.RCost)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.RCost)}", Value = model.RCost });
            }
            if (model.IsRCpc == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.RCpc)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.RCpc)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.RCpc)}", Value = model.RCpc });
            }
            if (model.IsRClick == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.RClick)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.RClick)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.RClick)}", Value = model.RClick });
            }
            if (model.IsRImpression == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.RImpression)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.RImpression)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.RImpression)}", Value = model.RImpression });
            }
            if (model.IsRCtr == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.RCtr)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.RCtr)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.RCtr)}", Value = model.RCtr });
            }
            // KeywordLength is taken only from the model's own field when flagged and is not
            // derived from Keyword in this method. A caller that changes Keyword and wants a
            // matching length must set and flag both.
            if (model.IsKeywordLength == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.KeywordLength)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.KeywordLength)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.KeywordLength)}", Value = model.KeywordLength });
            }
            // The name columns are flagged apart from the IDs. Changing AccountID, PlanID or
            // GroupID does not refresh AccountName, PlanName or GroupName unless those flags are
            // raised as well.
            if (model.IsAccountName == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.AccountName)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.AccountName)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.AccountName)}", Value = model.AccountName });
            }
            if (model.IsPlanName == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.PlanName)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.PlanName)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.PlanName)}", Value = model.PlanName });
            }
            if (model.IsGroupName == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.GroupName)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.GroupName)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.GroupName)}", Value = model.GroupName });
            }
            // Visiturl and MobileVisiturl have separate flags, so updating one address column
            // leaves the other as stored.
            if (model.IsVisiturl == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.Visiturl)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.Visiturl)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.Visiturl)}", Value = model.Visiturl });
            }
            // Pinyin is another column that is not derived from Keyword here. Whatever the model
            // holds is written only when IsPinyin is set.
            if (model.IsPinyin == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.Pinyin)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.Pinyin)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.Pinyin)}", Value = model.Pinyin });
            }
            // CreateTime and UpdateTime are written only when flagged, and only from the model's
            // values. This method never stamps the current time, so a caller that wants a fresh
            // UpdateTime must assign it and raise IsUpdateTime.
            if (model.IsCreateTime == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.CreateTime)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.CreateTime)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.CreateTime)}", Value = model.CreateTime });
            }
            if (model.IsUpdateTime == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.UpdateTime)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.UpdateTime)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.UpdateTime)}", Value = model.UpdateTime });
            }
            if (model.IsMobileVisiturl == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.MobileVisiturl)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.MobileVisiturl)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.MobileVisiturl)}", Value = model.MobileVisiturl });
            }
            // Conv and ConvCost are bound from the model under separate flags. Neither is computed
            // from the other or from any count here.
            if (model.IsConv == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.Conv)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.Conv)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.Conv)}", Value = model.Conv });
            }
            if (model.IsConvCost == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.ConvCost)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.ConvCost)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.ConvCost)}", Value = model.ConvCost });
            }
            // From here the columns come in plain and Sum-prefixed pairs, each with its own flag.
            // A flagged Sum column is overwritten with the model's value, not added to. For
            // example, a stored SumConversation of 10 and a flagged model value of 3 leave 3 in
            // the row.
            if (model.IsConversation == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.Conversation)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.Conversation)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.Conversation)}", Value = model.Conversation });
            }
            if (model.IsSumConversation == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.SumConversation)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.SumConversation)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.SumConversation)}", Value = model.SumConversation });
            }
            if (model.IsCustomer == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.Customer)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.Customer)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.Customer)}", Value = model.Customer });
            }
            if (model.IsSumCustomer == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.SumCustomer)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.SumCustomer)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.SumCustomer)}", Value = model.SumCustomer });
            }
            if (model.IsMessage == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.Message)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.Message)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.Message)}", Value = model.Message });
            }
            if (model.IsSumMessage == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.SumMessage)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.SumMessage)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.SumMessage)}", Value = model.SumMessage });
            }
            // The cost columns follow the same plain-and-Sum pairing and the same overwrite rule.
            // No cost is divided or summed here, so callers supply the final numbers.
            if (model.IsConversationCost == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.ConversationCost)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.ConversationCost)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.ConversationCost)}", Value = model.ConversationCost });
            }
            if (model.IsSumConversationCost == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.SumConversationCost)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.SumConversationCost)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.SumConversationCost)}", Value = model.SumConversationCost });
            }
            if (model.IsCustomerCost == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.CustomerCost)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.CustomerCost)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.CustomerCost)}", Value = model.CustomerCost });
            }
            if (model.IsSumCustomerCost == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.SumCustomerCost)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.SumCustomerCost)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.SumCustomerCost)}", Value = model.SumCustomerCost });
            }
            if (model.IsMessageCost == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.MessageCost)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.MessageCost)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.MessageCost)}", Value = model.MessageCost });
            }
            if (model.IsSumMessageCost == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.SumMessageCost)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.SumMessageCost)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.SumMessageCost)}", Value = model.SumMessageCost });
            }
            // Itr, Car, Wsr and AvgRank are bound uncast under their own flags, with no derivation
            // from the click or impression columns above.
            if (model.IsItr == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.Itr)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.Itr)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.Itr)}", Value = model.Itr });
            }
            if (model.IsCar == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.Car)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.Car)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.Car)}", Value = model.Car });
            }
            if (model.IsWsr == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.Wsr)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.Wsr)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.Wsr)}", Value = model.Wsr });
            }
            if (model.IsAvgRank == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.AvgRank)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.AvgRank)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.AvgRank)}", Value = model.AvgRank });
            }
            // This starts 19 counter blocks, ClickWx through TConv3. Their Cost counterparts come
            // later in the same order, 19 blocks again, and none of them is computed from its
            // counter here.
            if (model.IsClickWx == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.ClickWx)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.ClickWx)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.ClickWx)}", Value = model.ClickWx });
            }
            if (model.IsClickBtnWx == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.ClickBtnWx)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.ClickBtnWx)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.ClickBtnWx)}", Value = model.ClickBtnWx });
            }
            if (model.IsCopyWx == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.CopyWx)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.CopyWx)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.CopyWx)}", Value = model.CopyWx });
            }
            if (model.IsOpenWx == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.OpenWx)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.OpenWx)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.OpenWx)}", Value = model.OpenWx });
            }
            if (model.IsScanWx == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.ScanWx)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.ScanWx)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.ScanWx)}", Value = model.ScanWx });
            }
            if (model.IsSubmit == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.Submit)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.Submit)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.Submit)}", Value = model.Submit });
            }
            // Each counter from Submit onward is bound from the model's field as it stands, under
            // its own flag. Setting several flags writes several columns in one statement.
            if (model.IsPhone == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.Phone)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.Phone)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.Phone)}", Value = model.Phone });
            }
            if (model.IsDownload == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.Download)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.Download)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.Download)}", Value = model.Download });
            }
            if (model.IsRegister == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.Register)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.Register)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.Register)}", Value = model.Register });
            }
            if (model.IsLogin == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.Login)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.Login)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.Login)}", Value = model.Login });
            }
            if (model.IsDialogue == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.Dialogue)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.Dialogue)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.Dialogue)}", Value = model.Dialogue });
            }
            if (model.IsCart == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.Cart)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.Cart)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.Cart)}", Value = model.Cart });
            }
            // As with every block, the text from GetColumnString is used unchanged both in the SET
            // pair and as the parameter name. Any change to that mapping changes both at once.
            if (model.IsOrder == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.Order)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.Order)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.Order)}", Value = model.Order });
            }
            if (model.IsPayment == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.Payment)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.Payment)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.Payment)}", Value = model.Payment });
            }
            if (model.IsSignup == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.Signup)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.Signup)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.Signup)}", Value = model.Signup });
            }
            if (model.IsActivity == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.Activity)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.Activity)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.Activity)}", Value = model.Activity });
            }
            // TConv1, TConv2 and TConv3 are three separate flags. Writing one leaves the other two
            // as stored.
            if (model.IsTConv1 == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.TConv1)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.TConv1)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.TConv1)}", Value = model.TConv1 });
            }
            if (model.IsTConv2 == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.TConv2)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.TConv2)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.TConv2)}", Value = model.TConv2 });
            }
            if (model.IsTConv3 == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.TConv3)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.TConv3)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.TConv3)}", Value = model.TConv3 });
            }
            // The Cost blocks begin here, mirroring the counters above one for one. Each is gated
            // by its own Is…Cost flag, independent of its counter's flag.
            if (model.IsClickWxCost == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.ClickWxCost)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.ClickWxCost)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.ClickWxCost)}", Value = model.ClickWxCost });
            }
            if (model.IsClickBtnWxCost == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.ClickBtnWxCost)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.ClickBtnWxCost)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.ClickBtnWxCost)}", Value = model.ClickBtnWxCost });
            }
            if (model.IsCopyWxCost == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.CopyWxCost)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.CopyWxCost)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.CopyWxCost)}", Value = model.CopyWxCost });
            }
            if (model.IsOpenWxCost == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.OpenWxCost)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.OpenWxCost)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.OpenWxCost)}", Value = model.OpenWxCost });
            }
            if (model.IsScanWxCost == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.ScanWxCost)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.ScanWxCost)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.ScanWxCost)}", Value = model.ScanWxCost });
            }
            if (model.IsSubmitCost == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.SubmitCost)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.SubmitCost)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.SubmitCost)}", Value = model.SubmitCost });
            }
            if (model.IsPhoneCost == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.PhoneCost)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.PhoneCost)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.PhoneCost)}", Value = model.PhoneCost });
            }
            if (model.IsDownloadCost == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.DownloadCost)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.DownloadCost)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.DownloadCost)}", Value = model.DownloadCost });
            }
            if (model.IsRegisterCost == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.RegisterCost)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.RegisterCost)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.RegisterCost)}", Value = model.RegisterCost });
            }
            if (model.IsLoginCost == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.LoginCost)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.LoginCost)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.LoginCost)}", Value = model.LoginCost });
            }
            if (model.IsDialogueCost == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.DialogueCost)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.DialogueCost)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.DialogueCost)}", Value = model.DialogueCost });
            }
            if (model.IsCartCost == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.CartCost)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.CartCost)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.CartCost)}", Value = model.CartCost });
            }
            if (model.IsOrderCost == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.OrderCost)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.OrderCost)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.OrderCost)}", Value = model.OrderCost });
            }
            if (model.IsPaymentCost == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.PaymentCost)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.PaymentCost)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.PaymentCost)}", Value = model.PaymentCost });
            }
            if (model.IsSignupCost == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.SignupCost)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.SignupCost)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.SignupCost)}", Value = model.SignupCost });
            }
            if (model.IsActivityCost == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.ActivityCost)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.ActivityCost)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.ActivityCost)}", Value = model.ActivityCost });
            }
            if (model.IsTConv1Cost == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.TConv1Cost)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.TConv1Cost)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.TConv1Cost)}", Value = model.TConv1Cost });
            }
            if (model.IsTConv2Cost == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.TConv2Cost)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.TConv2Cost)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.TConv2Cost)}", Value = model.TConv2Cost });
            }
            // TConv3Cost is the last flagged block. A new column's block has to sit above the
            // comma removal so that its trailing comma is trimmed with the rest.
            if (model.IsTConv3Cost == true)
            {
                isCommand = true;
                sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.TConv3Cost)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.TConv3Cost)},");
                parameters.Add(new SQLiteParameter() { ParameterName = $"{MBidKeywordBase.GetColumnString(EBidKeyword.TConv3Cost)}", Value = model.TConv3Cost });
            }
            // Every flagged column above appends "col=@col," with a trailing comma, so the final
            // comma is removed here before the WHERE part is added. If no column was flagged, the
            // text is only "update [BidKeyword] set " and this call has no separating comma to
            // strip.
            sql.RemoveLast(",");
            // " where " is appended before isCommand is checked, so it is built even on the empty
            // path, where the whole text is then dropped. The leading space keeps it apart from
            // the last assignment pair.
            sql.Append($" where ");
            #endregion
            // With no flag set, the text would be an UPDATE with no assignments. The empty command
            // returned instead has no Parameters assigned, and the parameter list, necessarily
            // empty here, is discarded.
            if (!isCommand)
            {
                return new ICommand() { Connection = connection, SqlText = @"" };
            }
            else
            {
                // Only a null list selects the default key filter. An empty but non-null list
                // still goes to GetWhere, so the resulting filter depends entirely on what
                // GetWhere writes for it.
                if (wheres == null)
                {
                    // Nothing is inserted between TimeWhere and the KeywordID comparison, so
                    // TimeWhere's own text decides how the two join. Example: with only IsPCPrice
                    // and IsMobilePrice set, and c(X) standing for GetColumnString(EBidKeyword.X),
                    // the text is "update [T] set
                    // c(PCPrice)=@c(PCPrice),c(MobilePrice)=@c(MobilePrice) where " + TimeWhere +
                    // "c(KeywordID)=@c(KeywordID)".
                    sql.Append($"{MySQLTools.TimeWhere}");
                    // KeywordID appears only in this WHERE part and never in the SET list, so this
                    // method cannot change a row's KeywordID.
                    sql.Append($"{MBidKeywordBase.GetColumnString(EBidKeyword.KeywordID)}=@{MBidKeywordBase.GetColumnString(EBidKeyword.KeywordID)}");
                    // model.KeywordID is read whatever flags the model carries, because no Is-flag
                    // guards it. In the example above, it becomes the third parameter, after
                    // PCPrice and MobilePrice.
                    parameters.Add(new SQLiteParameter() { ParameterName = $"{EBidKeyword.KeywordID}", Value = model.KeywordID });
                }
                else
                {
                    // The builder and the parameter list are passed by ref. Whatever GetWhere
                    // writes follows " where ", and any parameters it adds land after the column
                    // parameters in the same list, in the order it appends them.
                    MySQLTools.GetWhere(wheres, ref sql, ref parameters);
                }
                // The connection is stored as given; nothing here opens it or runs the text.
                // ToArray captures the parameters in the same order as their placeholders, so the
                // command carries the text, the connection and the values together.
                return new ICommand() { Connection = connection, SqlText = sql.ToString(), Parameters = parameters.ToArray() };
            }
        }
    }
}
