/*
 * Keeps a process-wide map from an index string to a uuid string, guarded by one private lock
 * object. Each public method does its dictionary work inside that lock. All of them except DicGet
 * catch exceptions, log them and return false instead of throwing. DicGet calls DicFind while it
 * already holds the lock, which works because Monitor locks are re-entrant on the same thread.
 */
using Pro.Common;
using Pro.Log;
using System;
using System.Collections.Generic;

namespace Pro.ProBiddingAd.Sogou.Common
{
    public class BiddinguuidManager
    {
        /// <summary>
        /// A fresh GUID string serves only as a private lock object for this class.
        /// </summary>
        private static string _lock = MyTools.NewGuid();
        private static Dictionary<string, string> DicBiddinguuid = new Dictionary<string, string>();

        /// <summary>
        /// Adds or overwrites: a duplicate index replaces the stored uuid and still returns true. A
        /// null index makes the dictionary throw, which is logged and reported as false.
        /// </summary>
        public static bool DicAdd(string index, string uuid)
        {
            try
            {
                lock (_lock)
                {
                    if (DicBiddinguuid.ContainsKey(index))
                        DicBiddinguuid[index] = uuid;
                    else
                        DicBiddinguuid.Add(index, uuid);
                }
                return true;
            }
            catch (Exception ex)
            {
                MyLog
                    .BiddingBaidu
                    .Print
                    .Error("Error BiddinguuidManager : 添加失败 ", ex);
                return false;
            }
        }

        /// <summary>
        /// Returns true whether or not the index was present; only an exception yields false.
        /// </summary>
        public static bool DicRemove(string index)
        {
            try
            {
                lock (_lock)
                {
                    if (DicBiddinguuid.ContainsKey(index))
                        DicBiddinguuid.Remove(index);
                }
                return true;
            }
            catch (Exception ex)
            {
                MyLog
                    .BiddingBaidu
                    .Print
                    .Error("Error BiddinguuidManager : 删除失败 ", ex);
                return false;
            }
        }

        public static bool DicClear()
        {
            try
            {
                lock (_lock)
                {
                    DicBiddinguuid.Clear();
                }
                return true;
            }
            catch (Exception ex)
            {
                MyLog
                    .BiddingBaidu
                    .Print
                    .Error("Error BiddinguuidManager : 清空失败 ", ex);
                return false;
            }
        }
        /// <summary>
        /// Reports presence only; the stored uuid is discarded, so callers needing it use DicGet.
        /// </summary>
        public static bool DicFind(string index)
        {
            try
            {
                string DicIndex;
                lock (_lock)
                {
                    if (DicBiddinguuid.TryGetValue(index, out DicIndex))
                        return true;
                    else
                        return false;
                }
            }
            catch (Exception ex)
            {
                MyLog
                    .BiddingBaidu
                    .Print
                    .Error("Error BiddinguuidManager : 查找失败 ", ex);
                return false;
            }
        }
        public static bool DicGet(string index, out string value)
        {
            // The lookup and the read below sit inside one lock, so a remove cannot come between
            // them.
            lock (_lock)
            {
                // With a null index DicFind catches the exception and returns false, so value
                // becomes string.Empty and the result is false.
                if (DicFind(index))
                {
                    value = DicBiddinguuid[index];
                    return true;
                }
                else
                {
                    value = string.Empty;
                    return false;
                }
            }
        }
    }
}
