/*
 * Holds a process-wide map from a string index to a uuid, with static methods to set, remove,
 * clear, test and read entries. Every access runs under one shared lock object, so concurrent
 * callers see each operation whole. DicAdd, DicRemove, DicClear and DicFind log exceptions and
 * return false instead of throwing. DicGet calls DicFind while already holding the lock.
 */
using System;
using System.Collections.Generic;

using Pro.Log;
using Pro.Common;

namespace Pro.ProBiddingAd.Baidu.Common
{
    public class BiddinguuidManager
    {
        private static Dictionary<string, string> DicBiddinguuid = new Dictionary<string, string>();
        /// <summary>
        /// The lock target is a single string instance, created once and used by every method.
        /// </summary>
        private static string _lock = MyTools.NewGuid();

        public static bool DicAdd(string index, string uuid)
        {
            string value;
            bool result;
            try
            {
                lock (_lock)
                {
                    // Overwrites an existing index, because Add would throw on a duplicate key.
                    if (DicBiddinguuid.TryGetValue(index, out value))
                    {
                        DicBiddinguuid[index] = uuid;
                    }
                    else
                    {
                        DicBiddinguuid.Add(index, uuid);
                    }
                }
                result = true;
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("Error BiddinguuidManager : 添加失败 ", ex);
                result = false;
            }
            return result;
        }

        public static bool DicRemove(string index)
        {
            string value;
            bool result;
            try
            {
                lock (_lock)
                {
                    // Removing an absent index is not an error, and the call still returns true.
                    if (DicBiddinguuid.TryGetValue(index, out value))
                    {
                        DicBiddinguuid.Remove(index);
                    }
                }
                result = true;
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("Error BiddinguuidManager : 删除失败 ", ex);
                result = false;
            }
            return result;
        }

        public static bool DicClear()
        {
            bool result;
            try
            {
                lock (_lock)
                {
                    DicBiddinguuid.Clear();
                }
                result = true;
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("Error BiddinguuidManager : 清空失败 ", ex);
                result = false;
            }
            return result;
        }

        public static bool DicFind(string index)
        {
            string value;
            bool result;
            try
            {
                lock (_lock)
                {
                    if (DicBiddinguuid.TryGetValue(index, out value))
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                }
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("Error BiddinguuidManager : 查找失败 ", ex);
                // A null index makes the dictionary throw; the exception lands here, so DicFind
                // reports false rather than throwing.
                result = false;
            }
            return result;
        }

        public static bool DicGet(string index, out string value)
        {
            bool result;
            // The lock is taken here and again inside DicFind; C# locks are re-entrant for the
            // same thread. Holding the lock across both steps keeps another thread from removing
            // the entry between the check and the read.
            lock (_lock)
            {
                if (BiddinguuidManager.DicFind(index))
                {
                    value = DicBiddinguuid[index];
                    result = true;
                }
                else
                {
                    // A missing index yields an empty string in value, not null.
                    value = string.Empty;
                    result = false;
                }
            }
            return result;
        }

    }
}
