/*
 * Reads the rows of the Shenma_Plan table into VPlan objects and fills only the columns the caller
 * switches on. GetDataList prepares the connection through the class helpers CreateSimpleDataBase
 * and GetDataReader, which use the class member conn, and then walks the reader once. For each row
 * and each column it checks the caller's DicBools map, skips database nulls, unboxes the value to
 * the exact type its setter takes, and appends the finished model to the result. Any exception is
 * logged together with the SQL text and the requested keys, such as a missing DicBools key or a
 * column whose stored type differs from the cast. The rows built before the exception are still
 * returned, and the reader is closed whenever one was opened.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Runtime.CompilerServices;
using log4net;
using Pro.Common;
using Pro.DalInterface.Shenma;
using Pro.LogInterface;
using Pro.Model.Enum;
using Pro.Model.Shenma;

namespace Pro.DalSqlite.Shenma
{
    public partial class DPlan : DParentInterface, IPlan
    {

        /// <summary>
        /// The constructor does no work, so an instance carries no state of its own until
        /// GetDataList runs. Everything the read needs, such as conn and the helper methods,
        /// belongs to the class rather than being set up here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DPlan()
        { }


        /// <summary>
        /// DicBools must hold an entry for every EPlan member this method looks up, because the
        /// Dictionary indexer throws KeyNotFoundException for an absent key. That exception ends
        /// the loop and lands in the catch, so the caller gets only the rows finished before it. A
        /// key mapped to false skips that column's read entirely, and the matching setter is never
        /// called for it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<VPlan> GetDataList(Dictionary<EPlan, bool> DicBools)
        {
            // Every column the loop may ask for is listed here, and each name must match the text
            // of the matching EPlan member, because values are fetched by name with
            // EPlan.X.ToString(). The condition 0=0 is true for every row, so no row is filtered
            // out. The order of the list does not matter to the loop, since no column is read by
            // position.
            const string commandText = @"SELECT Planuuid,Accountuuid,AccountID,PlanId,LocalState,Tag,RepeatTag,PlanName,Budget,Pause,OnlineStatus,Schedule,Regions,ExactNegativeWords,NegativeWords,ShowProb,joinContent,contentPrice,ExcludeIps,OfflineTime,IsNew,JoinUnion,groupcount,ideacount,keywordcount,UntionPrice,IsAccountRegions,PriceRatio,Device,PauseTag,BudgetTag,RegionsTag,PlanNameTag,ScheduleTag,ExcludeIpsTag,NegativeWordsTag,ExactNegativeWordsTag,ShowProbTag,JoinUnionTag,joinContentTag,contentPriceTag,DeviceTag,OfflineTimeTag,PriceRatioTag,CreateTime,UpdateTime,rCPC,rClick,rImpression,rCTR,rCost,joinContentBackup,TagBackup,contentPriceBackup,BudgetBackup,RegionsBackup,ExcludeIpsBackup,NegativeWordsBackup,ExactNegativeWordsBackup,ShowProbBackup,PauseBackup,JoinUnionBackup,PlanNameBackup,OfflineTimeBackup,ScheduleBackup,DeviceBackup,RepeatTagBackup,PriceRatioBackup,ChildState,rCPM,rConversion,IsDynamicCreative,IsDynamicCreativeBackup,IsDynamicCreativeTag from Shenma_Plan where 0=0";
            // The list is created before the try block so it can still be returned after a
            // failure. It is empty when the table has no rows or when the failure comes before the
            // first row is finished.
            List<VPlan> list = new List<VPlan>();
            // The reader starts as null so the finally block can tell whether GetDataReader ever
            // returned one. If setup fails first, nothing is closed.
            DbDataReader reader = null;
            try
            {
                // This runs before the reader is requested, so whatever it prepares on conn is in
                // place when the query executes. If it throws, the catch logs the error and an
                // empty list comes back.
                CreateSimpleDataBase();

                // The query is run over the shared conn field rather than over a connection made
                // inside this method. The reader returned here is forward-only, so each column of
                // a row is read during that row's single pass.
                reader = GetDataReader(commandText, conn);


                // Each successful Read moves to the next row. A row becomes a VPlan only if every
                // requested column in it converts without an exception.
                while (reader.Read())
                {
                    // A fresh model is built for each row, so no value carries over from the
                    // previous row. Columns that are not requested, or that hold NULL, are left as
                    // the VPlan constructor set them.
                    VPlan model = new VPlan();
                    // One scratch variable is reused for every column in the row. It is always
                    // compared with DBNull.Value before any cast, because unboxing a DBNull would
                    // throw an InvalidCastException.
                    object ojb;

                    // Each block that follows has the same three steps: check the caller's flag,
                    // fetch the value by its column name, and skip the setter when the value is
                    // DBNull.
                    if (DicBools[EPlan.Planuuid])
                    {
                        ojb = reader[EPlan.Planuuid.ToString()];
                        // SQL NULL arrives as DBNull.Value, not as a C# null, so this comparison
                        // is what keeps nullable columns from reaching the cast.
                        if (ojb != DBNull.Value)
                        {
                            // A C# cast to string does not convert anything. The provider must
                            // already hand back a string for this column, or the cast throws and
                            // the row is lost.
                            model.SetPlanuuid((string)ojb);
                        }
                    }

                    if (DicBools[EPlan.Accountuuid])
                    {
                        ojb = reader[EPlan.Accountuuid.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetAccountuuid((string)ojb);
                        }
                    }

                    if (DicBools[EPlan.AccountID])
                    {
                        ojb = reader[EPlan.AccountID.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            // An unboxing cast to long succeeds only when the boxed value really
                            // is an Int64. If the provider returned an Int32 for this column, the
                            // cast would throw InvalidCastException, even though an int would fit
                            // in a long.
                            model.SetAccountID((long)ojb);
                        }
                    }

                    if (DicBools[EPlan.PlanId])
                    {
                        ojb = reader[EPlan.PlanId.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetPlanId((long)ojb);
                        }
                    }

                    if (DicBools[EPlan.LocalState])
                    {
                        ojb = reader[EPlan.LocalState.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetLocalState((long)ojb);
                        }
                    }

                    if (DicBools[EPlan.Tag])
                    {
                        ojb = reader[EPlan.Tag.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            // The value is unboxed as short first and then converted to the enum.
                            // For example, a boxed Int16 of 2 becomes OnlineType with the
                            // underlying value 2. The enum conversion does not check the number
                            // against the enum's named members, so any short value is accepted.
                            model.SetTag((ShenmaEnum.OnlineType)(short)ojb);
                        }
                    }

                    if (DicBools[EPlan.RepeatTag])
                    {
                        ojb = reader[EPlan.RepeatTag.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            // RepeatTag is the only column here that goes through MyConvert.ToLong
                            // instead of a direct unbox. Its RepeatTagBackup counterpart further
                            // down uses a plain (long) cast.
                            model.SetRepeatTag(MyConvert.ToLong(ojb));
                        }
                    }

                    if (DicBools[EPlan.PlanName])
                    {
                        ojb = reader[EPlan.PlanName.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetPlanName((string)ojb);
                        }
                    }

                    if (DicBools[EPlan.Budget])
                    {
                        ojb = reader[EPlan.Budget.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            // Budget is unboxed as double, so the column must come back as a boxed
                            // Double. A boxed Single or Decimal would make this cast throw.
                            model.SetBudget((double)ojb);
                        }
                    }

                    if (DicBools[EPlan.Pause])
                    {
                        ojb = reader[EPlan.Pause.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            // Pause, like Tag and the *Tag columns, is read as a short before the
                            // enum conversion. ShowProb and JoinUnion further down are read as
                            // long instead, so the stored types of the two groups differ.
                            model.SetPause((ShenmaEnum.Status)(short)ojb);
                        }
                    }

                    if (DicBools[EPlan.OnlineStatus])
                    {
                        ojb = reader[EPlan.OnlineStatus.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetOnlineStatus((ShenmaEnum.OnlineStatus)(short)ojb);
                        }
                    }

                    if (DicBools[EPlan.Schedule])
                    {
                        ojb = reader[EPlan.Schedule.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetSchedule((string)ojb);
                        }
                    }

                    if (DicBools[EPlan.Regions])
                    {
                        ojb = reader[EPlan.Regions.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetRegions((string)ojb);
                        }
                    }

                    if (DicBools[EPlan.ExactNegativeWords])
                    {
                        ojb = reader[EPlan.ExactNegativeWords.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetExactNegativeWords((string)ojb);
                        }
                    }

                    if (DicBools[EPlan.NegativeWords])
                    {
                        ojb = reader[EPlan.NegativeWords.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetNegativeWords((string)ojb);
                        }
                    }

                    if (DicBools[EPlan.ShowProb])
                    {
                        ojb = reader[EPlan.ShowProb.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            // ShowProbType goes through long, not short. A boxed Int16 in this
                            // column would make the unbox throw before the enum conversion runs.
                            model.SetShowProb((ShenmaEnum.ShowProbType)(long)ojb);
                        }
                    }

                    if (DicBools[EPlan.joinContent])
                    {
                        ojb = reader[EPlan.joinContent.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetjoinContent((long)ojb);
                        }
                    }

                    if (DicBools[EPlan.contentPrice])
                    {
                        ojb = reader[EPlan.contentPrice.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetcontentPrice((double)ojb);
                        }
                    }

                    if (DicBools[EPlan.ExcludeIps])
                    {
                        ojb = reader[EPlan.ExcludeIps.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetExcludeIps((string)ojb);
                        }
                    }

                    if (DicBools[EPlan.OfflineTime])
                    {
                        ojb = reader[EPlan.OfflineTime.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetOfflineTime((string)ojb);
                        }
                    }

                    if (DicBools[EPlan.IsNew])
                    {
                        ojb = reader[EPlan.IsNew.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetIsNew((long)ojb);
                        }
                    }

                    if (DicBools[EPlan.JoinUnion])
                    {
                        ojb = reader[EPlan.JoinUnion.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            // JoinUnion is unboxed as long and then converted to the enum,
                            // matching ShowProb rather than the short-based enum columns above it.
                            model.SetJoinUnion((ShenmaEnum.JoinUnion)(long)ojb);
                        }
                    }

                    if (DicBools[EPlan.groupcount])
                    {
                        ojb = reader[EPlan.groupcount.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetGroupcount((long)ojb);
                        }
                    }

                    if (DicBools[EPlan.ideacount])
                    {
                        ojb = reader[EPlan.ideacount.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetIdeacount((long)ojb);
                        }
                    }

                    if (DicBools[EPlan.keywordcount])
                    {
                        ojb = reader[EPlan.keywordcount.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetKeywordcount((long)ojb);
                        }
                    }

                    if (DicBools[EPlan.UntionPrice])
                    {
                        ojb = reader[EPlan.UntionPrice.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetUntionPrice((double)ojb);
                        }
                    }

                    if (DicBools[EPlan.IsAccountRegions])
                    {
                        ojb = reader[EPlan.IsAccountRegions.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetIsAccountRegions((long)ojb);
                        }
                    }

                    if (DicBools[EPlan.PriceRatio])
                    {
                        ojb = reader[EPlan.PriceRatio.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetPriceRatio((double)ojb);
                        }
                    }

                    if (DicBools[EPlan.Device])
                    {
                        ojb = reader[EPlan.Device.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetDevice((long)ojb);
                        }
                    }

                    if (DicBools[EPlan.PauseTag])
                    {
                        ojb = reader[EPlan.PauseTag.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            // Every *Tag column from here down to PriceRatioTag converts its short
                            // to ShenmaEnum.ColumnState, so these columns share one enum. Each of
                            // them has a setter of its own on the model.
                            model.SetPauseTag((ShenmaEnum.ColumnState)(short)ojb);
                        }
                    }

                    if (DicBools[EPlan.BudgetTag])
                    {
                        ojb = reader[EPlan.BudgetTag.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetBudgetTag((ShenmaEnum.ColumnState)(short)ojb);
                        }
                    }

                    if (DicBools[EPlan.RegionsTag])
                    {
                        ojb = reader[EPlan.RegionsTag.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetRegionsTag((ShenmaEnum.ColumnState)(short)ojb);
                        }
                    }

                    if (DicBools[EPlan.PlanNameTag])
                    {
                        ojb = reader[EPlan.PlanNameTag.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetPlanNameTag((ShenmaEnum.ColumnState)(short)ojb);
                        }
                    }

                    if (DicBools[EPlan.ScheduleTag])
                    {
                        ojb = reader[EPlan.ScheduleTag.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetScheduleTag((ShenmaEnum.ColumnState)(short)ojb);
                        }
                    }

                    if (DicBools[EPlan.ExcludeIpsTag])
                    {
                        ojb = reader[EPlan.ExcludeIpsTag.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetExcludeIpsTag((ShenmaEnum.ColumnState)(short)ojb);
                        }
                    }

                    if (DicBools[EPlan.NegativeWordsTag])
                    {
                        ojb = reader[EPlan.NegativeWordsTag.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetNegativeWordsTag((ShenmaEnum.ColumnState)(short)ojb);
                        }
                    }

                    if (DicBools[EPlan.ExactNegativeWordsTag])
                    {
                        ojb = reader[EPlan.ExactNegativeWordsTag.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetExactNegativeWordsTag((ShenmaEnum.ColumnState)(short)ojb);
                        }
                    }

                    if (DicBools[EPlan.ShowProbTag])
                    {
                        ojb = reader[EPlan.ShowProbTag.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetShowProbTag((ShenmaEnum.ColumnState)(short)ojb);
                        }
                    }

                    if (DicBools[EPlan.JoinUnionTag])
                    {
                        ojb = reader[EPlan.JoinUnionTag.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetJoinUnionTag((ShenmaEnum.ColumnState)(short)ojb);
                        }
                    }

                    if (DicBools[EPlan.joinContentTag])
                    {
                        ojb = reader[EPlan.joinContentTag.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetjoinContentTag((ShenmaEnum.ColumnState)(short)ojb);
                        }
                    }

                    if (DicBools[EPlan.contentPriceTag])
                    {
                        ojb = reader[EPlan.contentPriceTag.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetcontentPriceTag((ShenmaEnum.ColumnState)(short)ojb);
                        }
                    }

                    if (DicBools[EPlan.DeviceTag])
                    {
                        ojb = reader[EPlan.DeviceTag.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetDeviceTag((ShenmaEnum.ColumnState)(short)ojb);
                        }
                    }

                    if (DicBools[EPlan.OfflineTimeTag])
                    {
                        ojb = reader[EPlan.OfflineTimeTag.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetOfflineTimeTag((ShenmaEnum.ColumnState)(short)ojb);
                        }
                    }

                    if (DicBools[EPlan.PriceRatioTag])
                    {
                        ojb = reader[EPlan.PriceRatioTag.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetPriceRatioTag((ShenmaEnum.ColumnState)(short)ojb);
                        }
                    }

                    if (DicBools[EPlan.CreateTime])
                    {
                        ojb = reader[EPlan.CreateTime.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            // CreateTime and UpdateTime need a boxed DateTime. A provider that
                            // returns these columns as text would make this cast throw and end the
                            // whole read.
                            model.SetCreateTime((DateTime)ojb);
                        }
                    }

                    if (DicBools[EPlan.UpdateTime])
                    {
                        ojb = reader[EPlan.UpdateTime.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetUpdateTime((DateTime)ojb);
                        }
                    }

                    if (DicBools[EPlan.rCPC])
                    {
                        ojb = reader[EPlan.rCPC.ToString()];
                        if (ojb != DBNull.Value)
                        {
                           // The r-prefixed columns are read as double or long, depending on the
                           // column. rCPC, rCost and rCPM use double, while rClick, rImpression,
                           // rCTR and rConversion use long.
                           model.SetRCpc((double)ojb);
                        }
                    }

                    if (DicBools[EPlan.rClick])
                    {
                        ojb = reader[EPlan.rClick.ToString()];
                        if (ojb != DBNull.Value)
                        {
                           model.SetRClick((long)ojb);
                        }
                    }

                    if (DicBools[EPlan.rImpression])
                    {
                        ojb = reader[EPlan.rImpression.ToString()];
                        if (ojb != DBNull.Value)
                        {
                          model.SetRImpression((long)ojb);
                        }
                    }

                    if (DicBools[EPlan.rCTR])
                    {
                        ojb = reader[EPlan.rCTR.ToString()];
                        if (ojb != DBNull.Value)
                        {
                           // rCTR is unboxed as long like the click and impression counts. The
                           // setter receives that whole number as it is stored.
                           model.SetRCtr((long)ojb);
                        }
                    }

                    if (DicBools[EPlan.rCost])
                    {
                        ojb = reader[EPlan.rCost.ToString()];
                        if (ojb != DBNull.Value)
                        {
                          model.SetRCost((double)ojb);
                        }
                    }

                    if (DicBools[EPlan.joinContentBackup])
                    {
                        ojb = reader[EPlan.joinContentBackup.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetjoinContentBackup((long)ojb);
                        }
                    }

                    if (DicBools[EPlan.TagBackup])
                    {
                        ojb = reader[EPlan.TagBackup.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            // TagBackup follows the same short-to-OnlineType path as Tag, so a
                            // value moves between the two columns without any change in
                            // representation.
                            model.SetTagBackup((ShenmaEnum.OnlineType)(short)ojb);
                        }
                    }

                    if (DicBools[EPlan.contentPriceBackup])
                    {
                        ojb = reader[EPlan.contentPriceBackup.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetcontentPriceBackup((double)ojb);
                        }
                    }

                    if (DicBools[EPlan.BudgetBackup])
                    {
                        ojb = reader[EPlan.BudgetBackup.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetBudgetBackup((double)ojb);
                        }
                    }

                    if (DicBools[EPlan.RegionsBackup])
                    {
                        ojb = reader[EPlan.RegionsBackup.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetRegionsBackup((string)ojb);
                        }
                    }

                    if (DicBools[EPlan.ExcludeIpsBackup])
                    {
                        ojb = reader[EPlan.ExcludeIpsBackup.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetExcludeIpsBackup((string)ojb);
                        }
                    }

                    if (DicBools[EPlan.NegativeWordsBackup])
                    {
                        ojb = reader[EPlan.NegativeWordsBackup.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetNegativeWordsBackup((string)ojb);
                        }
                    }

                    if (DicBools[EPlan.ExactNegativeWordsBackup])
                    {
                        ojb = reader[EPlan.ExactNegativeWordsBackup.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetExactNegativeWordsBackup((string)ojb);
                        }
                    }

                    if (DicBools[EPlan.ShowProbBackup])
                    {
                        ojb = reader[EPlan.ShowProbBackup.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            // ShowProbBackup mirrors ShowProb and is read through long.
                            model.SetShowProbBackup((ShenmaEnum.ShowProbType)(long)ojb);
                        }
                    }

                    if (DicBools[EPlan.PauseBackup])
                    {
                        ojb = reader[EPlan.PauseBackup.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetPauseBackup((ShenmaEnum.Status)(short)ojb);
                        }
                    }

                    if (DicBools[EPlan.JoinUnionBackup])
                    {
                        ojb = reader[EPlan.JoinUnionBackup.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            // JoinUnionBackup mirrors JoinUnion and is read through long. This
                            // keeps each backup column's stored type the same as its live column.
                            model.SetJoinUnionBackup((ShenmaEnum.JoinUnion)(long)ojb);
                        }
                    }

                    if (DicBools[EPlan.PlanNameBackup])
                    {
                        ojb = reader[EPlan.PlanNameBackup.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetPlanNameBackup((string)ojb);
                        }
                    }

                    if (DicBools[EPlan.OfflineTimeBackup])
                    {
                        ojb = reader[EPlan.OfflineTimeBackup.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetOfflineTimeBackup((string)ojb);
                        }
                    }

                    if (DicBools[EPlan.ScheduleBackup])
                    {
                        ojb = reader[EPlan.ScheduleBackup.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetScheduleBackup((string)ojb);
                        }
                    }

                    if (DicBools[EPlan.DeviceBackup])
                    {
                        ojb = reader[EPlan.DeviceBackup.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetDeviceBackup((long)ojb);
                        }
                    }

                    if (DicBools[EPlan.RepeatTagBackup])
                    {
                        ojb = reader[EPlan.RepeatTagBackup.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetRepeatTagBackup((long)ojb);
                        }
                    }

                    if (DicBools[EPlan.PriceRatioBackup])
                    {
                        ojb = reader[EPlan.PriceRatioBackup.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetPriceRatioBackup((double)ojb);
                        }
                    }

                    if (DicBools[EPlan.ChildState])
                    {
                        ojb = reader[EPlan.ChildState.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            // ChildState is the only column here that converts to an enum from
                            // TreeEnum rather than ShenmaEnum. The short-then-enum conversion is
                            // the same as for the other columns.
                            model.SetChildState((TreeEnum.StateType)(short)ojb);
                        }
                    }

                    if (DicBools[EPlan.rCPM])
                    {
                        ojb = reader[EPlan.rCPM.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetRCpm((double)ojb);
                        }
                    }

                    if (DicBools[EPlan.rConversion])
                    {
                        ojb = reader[EPlan.rConversion.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetRConversion((long)ojb);
                        }
                    }

                    if (DicBools[EPlan.IsDynamicCreative])
                    {
                        ojb = reader[EPlan.IsDynamicCreative.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            // IsDynamicCreative requires a boxed Boolean. A column that the
                            // provider returns as an integer 0 or 1 would fail this unbox.
                            model.SetIsDynamicCreative((bool)ojb);
                        }
                    }

                    // The Tag column is read here before the Backup column, although the SELECT
                    // lists Backup first. This works because lookups go by name, not by position.
                    if (DicBools[EPlan.IsDynamicCreativeTag])
                    {
                        ojb = reader[EPlan.IsDynamicCreativeTag.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetIsDynamicCreativeTag((ShenmaEnum.ColumnState)(short)ojb);
                        }
                    }

                    // IsDynamicCreativeBackup uses the same bool unbox as IsDynamicCreative.
                    if (DicBools[EPlan.IsDynamicCreativeBackup])
                    {
                        ojb = reader[EPlan.IsDynamicCreativeBackup.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.SetIsDynamicCreativeBackup((bool)ojb);
                        }
                    }


                    // The model is added only after every requested column has been set. A row
                    // that throws partway through is never added, and the rows before it stay in
                    // the list.
                    list.Add(model);
                }
            }
            catch (Exception ex)
            {
                // The catch builds a text listing of the caller's keys for the log entry. It
                // includes every key, whether that key was mapped to true or to false.
                var str = "";
                // The keys are EPlan values boxed as object, so string concatenation uses their
                // enum names.
                foreach (object kvp in DicBools.Keys)
                {
                    // For keys Planuuid and Budget, str becomes "Planuuid\r\nBudget\r\n", with one
                    // line per key in dictionary enumeration order.
                    str += kvp + "\r\n";
                }
                // The log entry is wrapped in braces and holds, on separate lines, the procedure
                // name, the SQL with a single placeholder argument, the DicBools member name
                // followed by its keys, and the exception message. It is sent at Ilog.Block as an
                // SQLERROR. The exception is not rethrown, so the caller sees only a shorter or
                // empty list.
                Ilog.LogPrintTest("{\r\n"
                                + DataBase.GetProcedureName() + "\r\n"
                                + DataBase.GetArgumentsBySqlAndParameters(commandText,
                                    new[] { "select parm" }) + "\r\n"
                                + DataBase.GetMemberName(() => DicBools) + ":" + str + "\r\n"
                                + ex.Message + "\r\n}",
                                Ilog.Block,
                                LogMessageType.SQLERROR);
            }
            finally
            {
                // The reader is null when the failure came before GetDataReader returned, so this
                // check stops Close from being called on nothing.
                if (reader != null)
                {
                    // Closing the reader in finally releases it after success and after a caught
                    // exception alike. Nothing in this method closes conn.
                    reader.Close();
                }
            }
            // The caller gets one VPlan for each fully read row, in the order the reader returned
            // them. The list is never null.
            return list;
        }
        
    }
}
