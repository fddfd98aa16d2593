/*
 * Holds a process-wide map from string keys to uuid strings for bid adjustment. Every access to
 * the map happens under one static lock object. DicAdd, DicRemove and DicClear write, and DicFind
 * reports whether a key is present. Each of these catches exceptions, logs them and returns false.
 * DicGet calls DicFind while already holding the same lock, which works because Monitor locks are
 * re-entrant. On a miss it sets value to String.Empty, and it is the only method that lets
 * exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using Pro.Common;
using Pro.Log;

namespace Pro.ProBiddingAd.Shenma.Common
{
    /// <summary>
    /// 调价uuid字典管理
    /// </summary>
    public class BiddinguuidManager
    {
        /// <summary>
        /// 多线程锁
        /// </summary>
        static String _lock = MyTools.NewGuid();

        //字典
        static Dictionary<string, string> DicBiddinguuid = new Dictionary<string, string>();

        /// <summary>
        /// 添加字典
        /// </summary>
        /// <param name="index">Key</param>
        /// <param name="uuid">Value</param>
        /// <returns></returns>
        public static bool DicAdd(String index, String uuid)
        {
            try
            {
                string value;
                lock (_lock)
                {
                    // An existing value is overwritten, so the last DicAdd for a key wins; both
                    // paths return true.
                    if (DicBiddinguuid.TryGetValue(index, out value))
                    { DicBiddinguuid[index] = uuid; }
                    else
                    { DicBiddinguuid.Add(index, uuid); }
                }
                return true;
            }
            catch (Exception ex)
            {
                // A null index makes the dictionary throw, and that ends here as a logged false.
                MyLog.BiddingBaidu.Print.Error("Error BiddinguuidManager : 添加失败 ", ex);
                return false;
            }
        }

        /// <summary>
        /// 删除字典
        /// </summary>
        /// <param name="index">Key</param>
        public static bool DicRemove(String index)
        {
            string value;
            try
            {
                lock (_lock)
                {
                    // A missing key changes nothing and still returns true.
                    if (DicBiddinguuid.TryGetValue(index, out value))
                    { DicBiddinguuid.Remove(index); }
                }
                return true;
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("Error BiddinguuidManager : 删除失败 ", ex);
                return false;
            }
        }

        /// <summary>
        /// 清空字典
        /// </summary>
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

        /// <summary>
        /// 查询字典
        /// </summary>
        /// <param name="index">Key</param>
        /// <returns>是否存在</returns>
        public static bool DicFind(String index)
        {
            try
            {
                string value;
                lock (_lock)
                {
                    // Only presence is reported; the stored value is thrown away.
                    if (DicBiddinguuid.TryGetValue(index, out value))
                    { return true; } return false;
                }
            }
            catch (Exception ex)
            {
                 MyLog.BiddingBaidu.Print.Error("Error BiddinguuidManager : 查找失败 ", ex);
                return false;
            }
        }

        /// <summary>
        /// 查询字典
        /// </summary>
        /// <param name="index">Key</param>
        /// <returns>是否存在</returns>
        public static bool DicGet(String index, out String value)
        {
            // The lookup here happens while the same lock used by DicFind is held,
            // so DicRemove and DicAdd wait until the value has been read.
            lock (_lock) { if (DicFind(index)) { value = DicBiddinguuid[index]; return true; } } value = String.Empty; return false;
        }
    }
}
