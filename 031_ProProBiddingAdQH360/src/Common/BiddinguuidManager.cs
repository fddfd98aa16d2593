/*
 * Keeps one process-wide map from index strings to uuid strings behind static methods, so every
 * caller shares the same entries. Every dictionary access takes the same static lock, so calls
 * from several threads never touch the dictionary at once. The add, remove, clear and find methods
 * log any exception and return false instead of throwing, and no call order is required.
 */
using Pro.Common;
using System;
using System.Collections.Generic;
using Pro.Model;
using System.Xml.Serialization;
using Pro.PromotePlatformQH360;
using MelriRio;
using Pro.Log;

namespace Pro.ProBiddingAd.QH360.Common
{
    public class BiddinguuidManager
    {
        /// <summary>
        /// Single static object that every method locks on, so one lock covers all callers.
        /// </summary>
        private static string _lock = MyTools.NewGuid();
        private static Dictionary<string, string> DicBiddinguuid = new Dictionary<string, string>();


        /// <summary>
        /// Adds or replaces: adding ("a","u1") and then ("a","u2") leaves "a" mapped to "u2". A
        /// null index makes the dictionary throw, which is logged and returns false.
        /// </summary>
        public static bool DicAdd(string index, string uuid)
        {
            string value;
            try
            {
                lock (_lock)
                {
                    if (DicBiddinguuid.TryGetValue(index, out value))
                    {
                        DicBiddinguuid[index] = uuid;
                    }
                    else
                    {
                        DicBiddinguuid.Add(index, uuid);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("Error BiddinguuidManager : 添加失败 ", ex);
                return false;
            }
        }

        /// <summary>
        /// Returns true whether or not the index was present; false comes only from a caught
        /// exception.
        /// </summary>
        public static bool DicRemove(string index)
        {
            string value;
            try
            {
                lock (_lock)
                {
                    if (DicBiddinguuid.TryGetValue(index, out value))
                    {
                        DicBiddinguuid.Remove(index);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("Error BiddinguuidManager : 删除失败 ", ex);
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
                MyLog.BiddingBaidu.Print.Error("Error BiddinguuidManager : 清空失败 ", ex);
                return false;
            }
        }

        public static bool DicFind(string index)
        {
            string value;
            try
            {
                lock (_lock)
                {
                    if (DicBiddinguuid.TryGetValue(index, out value))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("Error BiddinguuidManager : 查找失败 ", ex);
                return false;
            }
        }

        /// <summary>
        /// Checks with DicFind, then looks the index up again under a second lock. If the entry was
        /// removed between the two, or the index is null (DicFind gives false), value becomes an
        /// empty string and false is returned.
        /// </summary>
        public static bool DicGet(string index, out string value)
        {
            if (DicFind(index))
            {
                lock (_lock)
                {
                    if (DicBiddinguuid.TryGetValue(index, out value))
                    {
                        return true;
                    }
                }
            }
            value = string.Empty;
            return false;
        }

    }
}
