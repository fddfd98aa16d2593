using System;
using System.IO;
using Pro.Bidding.SQLite;

namespace Pro.Bidding
{
    /// <summary>
    /// Folders and setting names of the bidding clients: one data folder per signed-in user
    /// (DBKey.UserNameIndex) under the user's local application data, with its temp, download,
    /// page-snapshot and database folders; the app-wide settings live in Setting\bid.ini beside
    /// the program.
    /// </summary>
    public partial class ManagerFile
    {
        public const string SettingDataDirectory = "Setting";
        public const string AppSettingFileName = "bid.ini";
        public const string ConfigurationFileName = "config.ini";

        /// <summary>
        /// Sections and keys of bid.ini; the per-user keys get DBKey.UserNameIndex appended.
        /// </summary>
        public const string SecAppClient = "Setting";
        public const string SecAppHistory = "HistorySearch";
        public const string KeyBidSetting = "Setting";
        public const string KeyUserTemp = "UserTemp";
        public const string KeyUserSelfColumn = "ColumnSetting_";
        public const string KeyDBVersion = "ColumnSettingUpgradeVersion_";
        public const string KeyFrozenColumnCount = "DataColumnSetting_";
        public const string KeyIsRecordCookiesConfig = "ReadRemeberCookiesSetting_";
        public const string KeyIsRecordDownLoadConfig = "DownLoadConfig_";
        public const string RCookiesConfig = "Query_Fields";

        private static string productFolder = "Bidding";

        /// <summary>
        /// Gives each bidding client (by its product) its own data folder; set at start.
        /// </summary>
        public static void SetEproductType(System.Enum product)
        {
            productFolder = product.ToString();
        }

        public static string UserDataPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Pro", productFolder);

        public static string CurrentUserDataPath => DBKey.UserNameIndex <= 0 ? UserDataPath : Path.Combine(UserDataPath, DBKey.UserNameIndex.ToString());

        public static string CurrentUserDBPath => Path.Combine(CurrentUserDataPath, "DB");

        public static string CurrentUserTempPathBase => Path.Combine(CurrentUserDataPath, "Temp");
        public static string CurrentUserDownAccountDataPathBase => Path.Combine(CurrentUserDataPath, "Down");
        public static string CurrentUserHtmlBidPathBase => Path.Combine(CurrentUserDataPath, "Html", "Bid");
        public static string CurrentUserHtmlRankPathBase => Path.Combine(CurrentUserDataPath, "Html", "Rank");

        /// <summary>
        /// Today's folder under each base, made when first asked for, so the old days can be
        /// cleared by date.
        /// </summary>
        public static string CurrentUserTempPath => Today(CurrentUserTempPathBase);
        public static string CurrentUserDownAccountDataPath => Today(CurrentUserDownAccountDataPathBase);
        public static string CurrentUserHtmlBidPath => Today(CurrentUserHtmlBidPathBase);
        public static string CurrentUserHtmlRankPath => Today(CurrentUserHtmlRankPathBase);

        /// <summary>
        /// Folder the updater leaves its files and flags in.
        /// </summary>
        public static string UpdateFlagPath => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Update");

        private static string Today(string basePath)
        {
            string path = Path.Combine(basePath, DateTime.Now.ToString("yyyyMMdd"));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Shows the folder in the desktop's file browser, making it first when missing.
        /// </summary>
        public static void OpenFilePath(string path)
        {
            Directory.CreateDirectory(path);
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo { FileName = path, UseShellExecute = true });
        }

        /// <summary>
        /// Suffix of the month's databases (task records, bid logs), e.g. _202401.
        /// </summary>
        public static string getDBkeyMonthTimestamp()
        {
            return getDBkeyMonthTimestamp(DateTime.Now);
        }

        /// <summary>
        /// Suffix of the given date's month databases (the monthly report databases are keyed by it).
        /// </summary>
        public static string getDBkeyMonthTimestamp(DateTime date)
        {
            return "_" + date.ToString("yyyyMM");
        }

        /// <summary>
        /// Opens the support QQ chat (the link 014's OpenCommonHelper falls back to) with the shell.
        /// </summary>
        public static void OpenQQ()
        {
            try
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                {
                    FileName = "http://wpa.qq.com/msgrd?v=3&uin=2913732938&site=qq&menu=yes",
                    UseShellExecute = true
                });
            }
            catch (Exception)
            {
                // No browser / handler: nothing to open.
            }
        }

        public static void DeleteIfFileExists(params string[] paths)
        {
            foreach (string path in paths)
            {
                if (!string.IsNullOrEmpty(path) && File.Exists(path)) File.Delete(path);
            }
        }

        /// <summary>
        /// Copies every file of a folder, with its subfolders, into another.
        /// </summary>
        public static void CopyFiles(string sourcePath, string targetPath, bool overwrite)
        {
            if (!Directory.Exists(sourcePath)) return;
            foreach (string file in Directory.GetFiles(sourcePath, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(targetPath, Path.GetRelativePath(sourcePath, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                if (overwrite || !File.Exists(target)) File.Copy(file, target, overwrite);
            }
        }
    }
}
