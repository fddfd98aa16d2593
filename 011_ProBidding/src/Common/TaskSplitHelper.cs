/*
 * Splits a list into sublists, either as consecutive chunks of a fixed size or as a fixed number
 * of groups filled round-robin. Both static methods return an empty list for null or empty input
 * or a non-positive count, and if an exception occurs they log it and return whatever sublists
 * were built so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Pro.Bidding.Common
{
    public class TaskSplitHelper<T>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<List<T>> SplitCollectionsByPer(List<T> aUuids, int perCount)
        {
            List<List<T>> contains = new();
            try
            {
                if (aUuids == null || aUuids.Count == 0 || perCount <= 0)
                {
                    return new();
                }

                List<T> thisContain = new();
                // A list that fits in one chunk is copied into a single sublist. Otherwise, 5
                // items with perCount 2 give [a,b], [c,d], [e].
                if (aUuids.Count > perCount)
                {
                    foreach (var item in aUuids)
                    {
                        if (thisContain.Count < perCount)
                        {
                            thisContain.Add(item);
                        }
                        else
                        {
                            // A full chunk is stored only when the next item arrives, so the final
                            // partial or full chunk is added after the loop.
                            contains.Add(thisContain);
                            thisContain = new();
                            thisContain.Add(item);
                        }
                    }
                }
                else
                {
                    thisContain.AddRange(aUuids);
                }

                if (thisContain.Count > 0)
                {
                    contains.Add(thisContain);
                }
            }
            catch (System.Exception ex)
            {
                BiddingLog.Common.Print.Error(ex);
            }
            return contains;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<List<T>> SplitCollectionsByGroup(List<T> aUuids, int groupCount)
        {
            List<List<T>> contains = new();
            try
            {
                if (aUuids == null || aUuids.Count == 0 || groupCount <= 0)
                {
                    return new();
                }

                int count = aUuids.Count;
                // Creates at most as many groups as there are items, so no group stays empty.
                for (int i = 0; i < groupCount && i < count; i++)
                {
                    List<T> thisContain = new();
                    contains.Add(thisContain);
                }

                for (int i = 0; i < aUuids.Count; i++)
                {
                    // With 5 items and 3 groups, indexes 0 to 4 go to groups 0, 1, 2, 0, 1.
                    int key = i % groupCount;
                    contains[key].Add(aUuids[i]);
                }
            }
            catch (System.Exception ex)
            {
                BiddingLog.Common.Print.Error(ex);
            }
            return contains;
        }
    }
}
