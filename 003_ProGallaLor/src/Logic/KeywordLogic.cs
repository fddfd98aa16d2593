/*
 * Runs a seven-step check over the current account's keywords and reports progress through two
 * events. Each query method builds a physical-database key from the current item's account ID and
 * passes it to BKeyword, which returns a count or a list of MStatusData, MRepeatData or
 * MQualityData. StartPhysical calls only the count queries, in a fixed order. For each check unit
 * it raises a PhyIng state event, then a data event with the keyword total and that unit's count,
 * then a Complete state event. The list getters serve callers that want the rows behind a count.
 */
using Pro.GallaLor.Bll;
using Pro.GallaLor.Common;
using Pro.GallaLor.Log;
using Pro.GallaLor.Model;
using System;
using System.Collections.Generic;
using Pro.Bidding.SQLite;

namespace Pro.GallaLor.Logic
{
    public class KeywordLogic
    {
        /// <summary>
        /// StartPhysical raises this once per unit. Each args object carries SumKeywords, one
        /// unit-specific count and the Type that names which count is filled in.
        /// </summary>
        public event DelegateKeywordDataChanged Event_DataChanged;
        /// <summary>
        /// Raised in PhyIng/Complete pairs around each unit, so a listener can show a unit as
        /// running until its Complete arrives.
        /// </summary>
        public event DelegatePhysicalStateChanged Event_StateChanged;

        /// <summary>
        /// Each getter reads MyClass.GetCurrentItem() anew, so a change of current item part-way
        /// through StartPhysical makes later counts refer to the new account.
        /// </summary>
        public int GetSumKeyword()
        {
            var key = new DBKey
            {
                Key = MyClass.GetCurrentItem().AccountID,
                Type = DBType.Physical
            };

            return BKeyword.GetSumKeyword(key);
        }
        public int GetSumPauseKeyword()
        {
            var key = new DBKey
            {
                Key = MyClass.GetCurrentItem().AccountID,
                Type = DBType.Physical
            };

            return BKeyword.GetSumPauseKeyword(key);
        }
        public int GetSumRepeatKeyword()
        {
            var key = new DBKey
            {
                Key = MyClass.GetCurrentItem().AccountID,
                Type = DBType.Physical
            };

            return BKeyword.GetSumRepeatKeyword(key);
        }
        public int GetSumNoPromoteKeyword()
        {
            var key = new DBKey
            {
                Key = MyClass.GetCurrentItem().AccountID,
                Type = DBType.Physical
            };

            return BKeyword.GetSumNoPromoteKeyword(key);
        }
        public int GetSumNoSearchKeyword()
        {
            var key = new DBKey
            {
                Key = MyClass.GetCurrentItem().AccountID,
                Type = DBType.Physical
            };

            return BKeyword.GetSumNoSearchKeyword(key);
        }
        public int GetSumLessSearchKeyword()
        {
            var key = new DBKey
            {
                Key = MyClass.GetCurrentItem().AccountID,
                Type = DBType.Physical
            };

            return BKeyword.GetSumLessSearchKeyword(key);
        }
        public int GetSumNoQualityKeyword()
        {
            var key = new DBKey
            {
                Key = MyClass.GetCurrentItem().AccountID,
                Type = DBType.Physical
            };

            return BKeyword.GetSumNoQualityKeyword(key);
        }
        /// <summary>
        /// StartPhysical reports this count under the KeywordLessQuality unit and Type, not under a
        /// unit named after low quality.
        /// </summary>
        public int GetSumLowQualityKeyword()
        {
            var key = new DBKey
            {
                Key = MyClass.GetCurrentItem().AccountID,
                Type = DBType.Physical
            };

            return BKeyword.GetSumLowQualityKeyword(key);
        }

        /// <summary>
        /// Duplicate-style results come back as MRepeatData and the quality lists as MQualityData;
        /// the remaining lists use MStatusData.
        /// </summary>
        public List<MRepeatData> GetListRepeatKeyword()
        {
            var key = new DBKey
            {
                Key = MyClass.GetCurrentItem().AccountID,
                Type = DBType.Physical
            };

            return BKeyword.GetListRepeatKeyword(key);
        }

        public List<MStatusData> GetListNoPromoteKeyword()
        {
            var key = new DBKey
            {
                Key = MyClass.GetCurrentItem().AccountID,
                Type = DBType.Physical
            };

            return BKeyword.GetListNoPromoteKeyword(key);
        }

        public List<MStatusData> GetListPauseKeyword()
        {
            var key = new DBKey
            {
                Key = MyClass.GetCurrentItem().AccountID,
                Type = DBType.Physical
            };

            return BKeyword.GetListPauseKeyword(key);
        }

        public List<MStatusData> GetListNoSearchKeyword()
        {
            var key = new DBKey
            {
                Key = MyClass.GetCurrentItem().AccountID,
                Type = DBType.Physical
            };

            return BKeyword.GetListNoSearchKeyword(key);
        }
        public List<MStatusData> GetListLessSearchKeyword()
        {
            var key = new DBKey
            {
                Key = MyClass.GetCurrentItem().AccountID,
                Type = DBType.Physical
            };

            return BKeyword.GetListLessSearchKeyword(key);
        }

        public List<MQualityData> GetListNoQualityKeyword()
        {
            var key = new DBKey
            {
                Key = MyClass.GetCurrentItem().AccountID,
                Type = DBType.Physical
            };

            return BKeyword.GetListNoQualityKeyword(key);
        }
        /// <summary>
        /// The list name says LessQuality while the count getter says LowQuality; StartPhysical
        /// pairs that count with the KeywordLessQuality unit.
        /// </summary>
        public List<MQualityData> GetListLessQualityKeyword()
        {
            var key = new DBKey
            {
                Key = MyClass.GetCurrentItem().AccountID,
                Type = DBType.Physical
            };

            return BKeyword.GetListLessQualityKeyword(key);
        }
      
        /// <summary>
        /// The unit order is repeat, pause, no-promote, no-search, less-search, no-quality,
        /// less-quality. A listener that tracks progress by unit sees them strictly one after
        /// another, because each unit's Complete is raised before the next unit's PhyIng.
        /// </summary>
        public void StartPhysical()
        {
            try
            {
                OnStateChanged(new PhysicalStateChangedArgs
                {
                    State = MyEnum.PhyState.PhyIng,
                    UnitType = MyEnum.EPhysicalUnit.KeywordRepeat
                });
                // The total is read once, inside the first unit, and reused as SumKeywords for all
                // seven data events. It is never re-queried, so every unit shares one total.
                var sumKey = GetSumKeyword();
                var sumRepeat = GetSumRepeatKeyword();
                // Besides SumKeywords and Type, only SumRepeat is assigned here. Each later args
                // object likewise sets just the one count for its unit.
                OnDataChanged(new KeywordDataChangedArgs
                {
                    SumKeywords = sumKey,
                    SumRepeat = sumRepeat,
                    Type = MyEnum.EPhysicalItem.KeywordRepeat
                });
                OnStateChanged(new PhysicalStateChangedArgs
                {
                    State = MyEnum.PhyState.Complete,
                    UnitType = MyEnum.EPhysicalUnit.KeywordRepeat
                });

                // From here on every unit runs one count query, matching the pattern of the first
                // unit without repeating the total query.
                OnStateChanged(new PhysicalStateChangedArgs
                {
                    State = MyEnum.PhyState.PhyIng,
                    UnitType = MyEnum.EPhysicalUnit.KeywordPause
                });
                var sumPause = GetSumPauseKeyword();
                OnDataChanged(new KeywordDataChangedArgs
                {
                    SumKeywords = sumKey,
                    SumPause = sumPause,
                    Type = MyEnum.EPhysicalItem.KeywordPause
                });
                OnStateChanged(new PhysicalStateChangedArgs
                {
                    State = MyEnum.PhyState.Complete,
                    UnitType = MyEnum.EPhysicalUnit.KeywordPause
                });


                OnStateChanged(new PhysicalStateChangedArgs
                {
                    State = MyEnum.PhyState.PhyIng,
                    UnitType = MyEnum.EPhysicalUnit.KeywordNoPromote
                });
                var sumNoPromote = GetSumNoPromoteKeyword();
                OnDataChanged(new KeywordDataChangedArgs
                {
                    SumKeywords = sumKey,
                    SumNoPromote = sumNoPromote,
                    Type = MyEnum.EPhysicalItem.KeywordNoPromote
                });
                OnStateChanged(new PhysicalStateChangedArgs
                {
                    State = MyEnum.PhyState.Complete,
                    UnitType = MyEnum.EPhysicalUnit.KeywordNoPromote
                });

                OnStateChanged(new PhysicalStateChangedArgs
                {
                    State = MyEnum.PhyState.PhyIng,
                    UnitType = MyEnum.EPhysicalUnit.KeywordNoSearch
                });
                var sumNoSearch = GetSumNoSearchKeyword();
                OnDataChanged(new KeywordDataChangedArgs
                {
                    SumKeywords = sumKey,
                    SumNoSearch = sumNoSearch,
                    Type = MyEnum.EPhysicalItem.KeywordNoSearch
                });
                OnStateChanged(new PhysicalStateChangedArgs
                {
                    State = MyEnum.PhyState.Complete,
                    UnitType = MyEnum.EPhysicalUnit.KeywordNoSearch
                });

                OnStateChanged(new PhysicalStateChangedArgs
                {
                    State = MyEnum.PhyState.PhyIng,
                    UnitType = MyEnum.EPhysicalUnit.KeywordLessSearch
                });
                var sumLessSearch = GetSumLessSearchKeyword();
                OnDataChanged(new KeywordDataChangedArgs
                {
                    SumKeywords = sumKey,
                    SumLessSearch = sumLessSearch,
                    Type = MyEnum.EPhysicalItem.KeywordLessSearch
                });
                OnStateChanged(new PhysicalStateChangedArgs
                {
                    State = MyEnum.PhyState.Complete,
                    UnitType = MyEnum.EPhysicalUnit.KeywordLessSearch
                });

                OnStateChanged(new PhysicalStateChangedArgs
                {
                    State = MyEnum.PhyState.PhyIng,
                    UnitType = MyEnum.EPhysicalUnit.KeywordNoQuality
                });
                var sumNoQuality = GetSumNoQualityKeyword();
                OnDataChanged(new KeywordDataChangedArgs
                {
                    SumKeywords = sumKey,
                    SumNoQuality = sumNoQuality,
                    Type = MyEnum.EPhysicalItem.KeywordNoQuality
                });
                OnStateChanged(new PhysicalStateChangedArgs
                {
                    State = MyEnum.PhyState.Complete,
                    UnitType = MyEnum.EPhysicalUnit.KeywordNoQuality
                });

                OnStateChanged(new PhysicalStateChangedArgs
                {
                    State = MyEnum.PhyState.PhyIng,
                    UnitType = MyEnum.EPhysicalUnit.KeywordLessQuality
                });
                // The value goes into SumLowQuality, while Type and UnitType use the
                // KeywordLessQuality names. A handler switching on Type must read SumLowQuality
                // for this case.
                var sumLowQuality = GetSumLowQualityKeyword();
                OnDataChanged(new KeywordDataChangedArgs
                {
                    SumKeywords = sumKey,
                    SumLowQuality = sumLowQuality,
                    Type = MyEnum.EPhysicalItem.KeywordLessQuality
                });
                OnStateChanged(new PhysicalStateChangedArgs
                {
                    State = MyEnum.PhyState.Complete,
                    UnitType = MyEnum.EPhysicalUnit.KeywordLessQuality
                });
            }
            catch (Exception e)
            {
                // The catch covers both the queries and the subscribers' handlers. Any exception
                // stops the remaining units, leaves the current unit without a Complete event and
                // is only logged, so the caller of StartPhysical receives no error.
                MyLog.GallaLor.Print.Error("StartPhysical 关键词数据体检出错",e);
            }
        }
       
        void OnStateChanged(PhysicalStateChangedArgs args)
        {

            // Without a subscriber the event field is null; this check keeps raising a no-op in
            // that case.
            if (Event_StateChanged != null)
                Event_StateChanged(this, args);
        }

        void OnDataChanged(KeywordDataChangedArgs args)
        {

            if (Event_DataChanged != null)
                Event_DataChanged(this, args);
        }
    }
}
