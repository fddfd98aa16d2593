using System;
using System.Collections.Generic;
using System.IO;
using Pro.Bidding;
using Pro.BidQH360.Common;
using Pro.Common;

namespace Pro.Bll.ProConfig.BidQH360
{
    /// <summary>
    /// The per-account lists of the 360 client's settings windows.
    /// </summary>
    public enum EAccountListKind
    {
        /// <summary>二级网址（识别自己的推广时也认这些网址）。</summary>
        SecondUrl,
        /// <summary>集团公司网址。</summary>
        GroupCompanyUrl,
        /// <summary>屏蔽的关键词。</summary>
        ExceptKeyword,
        /// <summary>关键词展现地域（地域编码）。</summary>
        DisplayRegion
    }

    /// <summary>
    /// An account's setting lists, kept as JSON in the signed-in user's data folder (one file an
    /// account and kind), as BidSystemSetConfig keeps the system settings.
    /// </summary>
    public static class BidAccountListConfig
    {
        private static string FilePath(long accountId, EAccountListKind kind)
        {
            return Path.Combine(ManagerFile.CurrentUserDataPath, "BidQH360", "AccountLists", accountId + "_" + kind + ".json");
        }

        /// <summary>The account's list (empty when none was saved or it cannot be read).</summary>
        public static List<string> Get(long accountId, EAccountListKind kind)
        {
            try
            {
                string path = FilePath(accountId, kind);
                if (File.Exists(path)) return MyJson.Deserialize<List<string>>(File.ReadAllText(path)) ?? new List<string>();
            }
            catch (Exception ex)
            {
                BidQH360Log.Common.Print.Error("读取账户设置失败", ex);
            }
            return new List<string>();
        }

        /// <summary>Saves the account's list; false when it cannot be written.</summary>
        public static bool Set(long accountId, EAccountListKind kind, List<string> values)
        {
            try
            {
                string path = FilePath(accountId, kind);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, MyJson.SerializeObject(values ?? new List<string>()));
                return true;
            }
            catch (Exception ex)
            {
                BidQH360Log.Common.Print.Error("保存账户设置失败", ex);
                return false;
            }
        }
    }
}
