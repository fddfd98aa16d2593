/*
 * Stores and reads one per-account setting in an INI file inside a "UserSetting" folder under the
 * application's base directory. The static constructor sets that folder before either method runs.
 * ReadIni and WriteIni both name the file as the key's string form followed by
 * "ProReportCenter.ini", and both use section "ProReportCenter" with entry "accPath". Errors are
 * logged and never thrown to the caller.
 */
using System;
using System.IO;
using Pro.Common.Utils;
using Pro.Log;
using Pro.Model;

namespace Pro.ProReportCenter.Common
{
    public class CommonMethod
    {
        private const string constFileName = "ProReportCenter";
        private const string keyName = "accPath";
        private static string path;

        /// <summary>
        /// Returns "" both when the entry is absent and when reading throws; in the second case the
        /// exception is only logged.
        /// </summary>
        public static string ReadIni(DBKey key)
        {
            var returnString = "";
            try
            {
                var filePath = Path.Combine(path, key + constFileName + ".ini");
                var iniFiles = new IniFiles(filePath);
                if (iniFiles.ValueExists(constFileName, keyName))
                {
                    returnString = iniFiles.ReadString(constFileName, keyName, "");
                }
                else
                {
                    returnString = "";
                }
            }
            catch (Exception ex)
            {
                MyLog.Windows.Print.Error("读取用户信息错误：" + ex);
            }
            return returnString;
        }

        public static void WriteIni(DBKey key, string value)
        {
            try
            {
                // WriteIni creates the folder on first use, so writing works even on a fresh
                // install; ReadIni never creates it.
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                var filePath = Path.Combine(path, key + constFileName + ".ini");
                var iniFiles = new IniFiles(filePath);
                iniFiles.WriteString(constFileName, keyName, value);
            }
            catch (Exception ex)
            {
                MyLog.Windows.Print.Error("写入用户信息错误：" + ex);
            }
        }

        static CommonMethod()
        {
            path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserSetting");
        }
    }
}
