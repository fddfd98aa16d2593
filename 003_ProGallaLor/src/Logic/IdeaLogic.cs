/*
 * Runs a three-step check over the current account's ideas and reports progress through two
 * events. Each query method builds a physical-database key from the current item's account ID and
 * passes it to BIdea, which returns either a count or a list of MStatusData. StartPhysical calls
 * the count queries in a fixed order: pause, then no-promote, then no-search. For each of these
 * check units it raises a started state event, then a data event carrying that unit's counts, then
 * a completed state event.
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
    public class IdeaLogic
    {
        /// <summary>
        /// StartPhysical raises this once per check unit, carrying that unit's count together with
        /// the idea total.
        /// </summary>
        public event DelegateIdeaDataChanged Event_DataChanged;
        /// <summary>
        /// StartPhysical raises this twice per unit: with PhyIng before the query runs and with
        /// Complete after the unit's data event.
        /// </summary>
        public event DelegatePhysicalStateChanged Event_StateChanged;


        /// <summary>
        /// The key is rebuilt from MyClass.GetCurrentItem() on every call. If the current item
        /// changes between calls, results within one run can come from different accounts.
        /// </summary>
        public int GetSumIdea()
        {
            var key = new DBKey
            {
                Key = MyClass.GetCurrentItem().AccountID,
                Type = DBType.Physical
            };

            return BIdea.GetSumIdea(key);
        }
        public int GetSumPauseIdea()
        {
            var key = new DBKey
            {
                Key = MyClass.GetCurrentItem().AccountID,
                Type = DBType.Physical
            };

            return BIdea.GetSumPauseIdea(key);
        }
        public int GetSumNoPromoteIdea()
        {
            var key = new DBKey
            {
                Key = MyClass.GetCurrentItem().AccountID,
                Type = DBType.Physical
            };

            return BIdea.GetSumNoPromoteIdea(key);
        }
        public int GetSumNoSearchIdea()
        {
            var key = new DBKey
            {
                Key = MyClass.GetCurrentItem().AccountID,
                Type = DBType.Physical
            };

            return BIdea.GetSumNoSearchIdea(key);
        }
        /// <summary>
        /// StartPhysical calls none of the list getters; they return the rows behind the matching
        /// counts for callers that need that detail.
        /// </summary>
        public List<MStatusData> GetListNoPromoteIdea()
        {
            var key = new DBKey
            {
                Key = MyClass.GetCurrentItem().AccountID,
                Type = DBType.Physical
            };

            return BIdea.GetListNoPromoteIdea(key);
        }

        public List<MStatusData> GetListPauseIdea()
        {
            var key = new DBKey
            {
                Key = MyClass.GetCurrentItem().AccountID,
                Type = DBType.Physical
            };

            return BIdea.GetListPauseIdea(key);
        }
        public List<MStatusData> GetListNoSearchIdea()
        {
            var key = new DBKey
            {
                Key = MyClass.GetCurrentItem().AccountID,
                Type = DBType.Physical
            };

            return BIdea.GetListNoSearchIdea(key);
        }
        public void StartPhysical()
        {
            try
            {
                OnStateChanged(new PhysicalStateChangedArgs
                {
                    State = MyEnum.PhyState.PhyIng,
                    UnitType = MyEnum.EPhysicalUnit.IdeaPause
                });
                // The total is read once and reused as SumIdeas in all three data events, so every
                // unit reports against the same total.
                var sumidea = GetSumIdea();
                var sumPause = GetSumPauseIdea();
                // Only the total, this unit's count and Type are set here. A handler should read
                // the count field that matches Type.
                OnDataChanged(new IdeaDataChangedArgs
                {
                    SumIdeas = sumidea,
                    SumPause = sumPause,
                    Type = MyEnum.EPhysicalItem.IdeaPause
                });
                OnStateChanged(new PhysicalStateChangedArgs
                {
                    State = MyEnum.PhyState.Complete,
                    UnitType = MyEnum.EPhysicalUnit.IdeaPause
                });

               
                OnStateChanged(new PhysicalStateChangedArgs
                {
                    State = MyEnum.PhyState.PhyIng,
                    UnitType = MyEnum.EPhysicalUnit.IdeaNoPromote
                });
                var sumNoPromote = GetSumNoPromoteIdea();
                OnDataChanged(new IdeaDataChangedArgs
                {
                    SumIdeas = sumidea,
                    SumNoPromote= sumNoPromote,
                    Type = MyEnum.EPhysicalItem.IdeaNoPromote
                });
                OnStateChanged(new PhysicalStateChangedArgs
                {
                    State = MyEnum.PhyState.Complete,
                    UnitType = MyEnum.EPhysicalUnit.IdeaNoPromote
                });


                OnStateChanged(new PhysicalStateChangedArgs
                {
                    State = MyEnum.PhyState.PhyIng,
                    UnitType = MyEnum.EPhysicalUnit.IdeaNoSearch
                });
                var sumNoSearch = GetSumNoSearchIdea();
                OnDataChanged(new IdeaDataChangedArgs
                {
                    SumIdeas = sumidea,
                    SumNoSearch = sumNoSearch,
                    Type = MyEnum.EPhysicalItem.IdeaNoSearch
                });
                OnStateChanged(new PhysicalStateChangedArgs
                {
                    State = MyEnum.PhyState.Complete,
                    UnitType = MyEnum.EPhysicalUnit.IdeaNoSearch
                });
            }
            catch (Exception e)
            {
                // Handlers run inside the try, so an exception from a query or from a subscriber
                // ends the run here. The failing unit never gets its Complete state, and the units
                // after it never start.
                MyLog.GallaLor.Print.Error("StartPhysical 推广创意数据体检出错", e);
            }
        }

        void OnStateChanged(PhysicalStateChangedArgs args)
        {

            // When nothing is subscribed the event is null, and raising is skipped.
            if (Event_StateChanged != null)
                Event_StateChanged(this, args);
        }

        void OnDataChanged(IdeaDataChangedArgs args)
        {

            if (Event_DataChanged != null)
                Event_DataChanged(this, args);
        }
    }
}
