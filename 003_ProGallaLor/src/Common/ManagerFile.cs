/*
 * Decides where each database file lives and creates it when it is missing. GetDataBasePath builds
 * the per-user path from the key's type and name, and ManagerConnection uses it before opening a
 * connection. When that file doesn't exist, InitDataBase copies the template shipped for the key
 * type from the program's DB folder, or with no template creates an empty SQLite file.
 * DeletaDataBase removes the file directly without touching any cached connection or lock.
 */
using System;
using System.Data.SQLite;
using System.IO;
using Pro.GallaLor.Log;
using System.Threading;
using Pro.Common;
using System.Data.Common;
using Pro.BidSqlite;

namespace Pro.Bidding
{
    using Pro.Bidding.SQLite;

    public partial class ManagerFile
    {
        /// <summary>
        /// Templates shipped next to the program under DB, with a .dll extension like the per-user
        /// copies; in InitDataBase the three Bidding types share Bidding.dll, the three Config
        /// types share Config.dll, and Physical uses BaiduData_Report.dll.
        /// </summary>
        private static string aQH360ReportAccountFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DB\\QH360Account.dll");
        private static string aQH360ReportFileFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DB\\QH360ReportFile.dll");
        private static string aQH360ReportFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DB\\QH360Report.dll");
        private static string aProConfigFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DB\\ProConfig.dll");
        private static string aBaiduDataFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DB\\BaiduData.dll");
        private static string aBaiduDataReportFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DB\\BaiduData_Report.dll");
        private static string aSogouDataFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DB\\SogouData.dll");
        private static string aQH360DataFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DB\\QH360Data.dll");
        private static string aBiddingFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DB\\Bidding.dll");
        private static string aConfigFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DB\\Config.dll");
        private static string aShenmaDataFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DB\\ShenmaData.dll");


        /// <summary>
        /// 初始化数据库文件
        /// </summary>
        /// <returns></returns>
        public static bool InitDataBase(DBKey key)
        {
            // With overwrite false an existing file is left untouched, so the call only fills in
            // missing files and returns true.
            return InitDataBase(key, false);
        }

        /// <summary>
        /// 初始化数据库文件
        /// </summary>
        /// <param name="overwrite">是否覆盖已经存在的数据库</param>
        /// <returns></returns>
        public static bool InitDataBase(DBKey key, bool overwrite)
        {
            if (key == null)
            {
                // Unlike in GetSQLiteConnection, this throw is not caught here; that caller
                // reaches it only with a non-null key.
                throw new SQLiteException(SQLiteErrorCode.Error, "DBKey 不能为空");
            }

            string sourceFilePath = string.Empty;

            switch (key.Type)
            {
                case DBType.QH360Report:
                    sourceFilePath = aQH360ReportFilePath;
                    break;
                case DBType.QH360ReportAccount:
                    sourceFilePath = aQH360ReportAccountFilePath;
                    break;
                case DBType.QH360ReportFile:
                    sourceFilePath = aQH360ReportFileFilePath;
                    break;
                case DBType.Shenma:
                    sourceFilePath = aShenmaDataFilePath;
                    break;
                case DBType.ProConfig:
                    sourceFilePath = aProConfigFilePath;
                    break;
                case DBType.Baidu:
                    sourceFilePath = aBaiduDataFilePath;
                    break;
                case DBType.Sogou:
                    sourceFilePath = aSogouDataFilePath;
                    break;
                case DBType.BiddingQH360:
                    sourceFilePath = aBiddingFilePath;
                    break;
                case DBType.BiddingBaidu:
                    sourceFilePath = aBiddingFilePath;
                    break;
                case DBType.BiddingSogou:
                    sourceFilePath = aBiddingFilePath;
                    break;
                case DBType.QH360:
                    sourceFilePath = aQH360DataFilePath;
                    break;
                case DBType.ConfigBaidu:
                    {
                        sourceFilePath = aConfigFilePath;
                        break;
                    }
                case DBType.ConfigQH360:
                    {
                        sourceFilePath = aConfigFilePath;
                        break;
                    }
                case DBType.ConfigSogou:
                    {
                        sourceFilePath = aConfigFilePath;
                        break;
                    }
                case DBType.Physical:
                    {
                        sourceFilePath = aBaiduDataReportFilePath;
                        break;
                    }
                default:
                    // Any other key type has no template: it starts as an empty database, whose
                    // tables the code of its part creates.
                    sourceFilePath = null;
                    break;
            }

            // A template that the program doesn't ship counts as none.
            if (sourceFilePath != null && File.Exists(sourceFilePath) == false)
            {
                MyLog.GallaLor.Print.Error("数据库文件源文件不存在");
                sourceFilePath = null;
            }

            // CreateDirectory also makes missing parent folders and does nothing if they exist;
            // CreateFile writes a zero-length file, and with overwrite true it replaces an
            // existing database with an empty one. The result is true in both cases.
            if (sourceFilePath == null)
            {
                string emptyFilePath = GetDataBasePath(key);
                if (File.Exists(emptyFilePath) == false || overwrite == true)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(emptyFilePath));
                    SQLiteConnection.CreateFile(emptyFilePath);
                }
                return true;
            }

            string destFilePath = GetDataBasePath(key);
            FileInfo dbfile = new FileInfo(destFilePath);
            if (dbfile.Exists == false || overwrite == true)
            {
                if (Directory.Exists(dbfile.DirectoryName) == false)
                {
                    Directory.CreateDirectory(dbfile.DirectoryName);
                }
                // File.Copy replaces the target, which only happens when overwrite is set; a
                // failed copy throws to the caller, and GetSQLiteConnection logs it and returns a
                // null connection.
                File.Copy(sourceFilePath, destFilePath, true);
            }

            return true;
        }

        /// <summary>
        /// 获得数据库文件路径
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetDataBasePath(DBKey key)
        {
            // The path is LocalApplicationData, the folder from ProSystemConfig.GetTypeFolder,
            // then Report for the three QH360Report types, physical\DB for Physical or DB
            // otherwise, then the UserNameIndex folder when it is above 0, then the key's name
            // plus .dll. A Baidu key with UserNameIndex 2 lands in ...\<type
            // folder>\DB\2\<name>.dll, and with UserNameIndex 0 in ...\<type
            // folder>\DB\<name>.dll.
            string systype = ProSystemConfig.GetTypeFolder();

            string tempdb = "DB";
            if (key.Type == DBType.QH360Report || key.Type == DBType.QH360ReportFile || key.Type == DBType.QH360ReportAccount)
            {
                tempdb = "Report";
            }
            else if (key.Type == DBType.Physical)
            {
                tempdb = @"physical\DB";
            }
            else
            {
                tempdb = "DB";
            }

            if (DBKey.UserNameIndex <= 0)
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), systype + "\\" + tempdb + "\\" + key.GetName() + ".dll");
            }
            else
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), systype + "\\" + tempdb + "\\" + DBKey.UserNameIndex + "\\" + key.GetName() + ".dll");
            }
        }

        /// <summary>
        /// 获得数据库日志文件路径
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetDataBaseJournalPath(DBKey key)
        {
            string systype = ProSystemConfig.GetTypeFolder();
            if (DBKey.UserNameIndex <= 0)
            {
                // The "-journal" suffix follows SQLite's rollback journal naming. The folder here
                // is the same as in GetDataBasePath, which switches to Report or physical\DB
                // depending on the key type.
                return GetDataBasePath(key) + "-journal";
            }
            else
            {
                return GetDataBasePath(key) + "-journal";
            }
        }

        /// <summary>
        /// 直接删除物理数据库
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool DeletaDataBase(DBKey key)
        {
            // The file is deleted directly; a file still held open by a cached connection throws
            // an IOException, which gets one retry after 10 ms before the result is false. A
            // missing file counts as deleted and gives true, and any non-IO exception gives false
            // at once.
            string databasepath = GetDataBasePath(key);
            bool isdeleted = true;
            while (true)
            {
                try
                {
                    if (File.Exists(databasepath))
                    {
                        File.Delete(databasepath);
                    }
                    return true;
                }
                catch (Exception ioex)
                {
                    if (ioex is IOException)
                    {
                        if (isdeleted)
                        {
                            Thread.Sleep(10);
                            isdeleted = false;
                            continue;
                        }
                    }
                    return false;
                }
            }
        }
    }
}
