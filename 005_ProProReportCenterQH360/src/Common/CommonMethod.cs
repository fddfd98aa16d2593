/*
 * Reads and writes one string value, under section "ProReportCenterQH360" and key "accPath", in an
 * INI file inside the application's Config folder. The file name is key.ToString() plus ".ini", so
 * each distinct key text gets its own file. Both methods catch every exception and log it. After a
 * failure ReadIni returns an empty string and WriteIni returns with no signal.
 */
using Pro.API.QH360;
using Pro.API.QH360.MyEnum;
using Pro.Bll.QH360;
using IniFiles = Pro.Common.FileHelper.IniFileHelper;
using Pro.Log;
using Pro.ProjectInterfaces;
using Pro.Model;
using Pro.ProReportCenterQH360.Enum;
using System;
using System.Data.Common;
using System.IO;
using System.Windows.Controls;
using Pro.Common;
using Pro.Common.Extensions;

namespace Pro.ProReportCenterQH360.Common
{
    public class CommonMethod
    {

        /// <summary>
        /// Resolved against the application's base directory, so the location does not depend on
        /// the current working directory.
        /// </summary>
        private static string ConfigFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config");
        private const string configSection = "ProReportCenterQH360";
        private const string configKey = "accPath";

        /// <summary>
        /// 读取INI
        /// 
        /// </summary>
        /// <param name="key">不带扩展名的文件名</param>
        /// <returns></returns>
        public static string ReadIni(DBKey key)
        {
            // Starts empty, so a missing key or a caught exception both yield "".
            string result = "";
            try
            {
                string filePath = Path.Combine(ConfigFolder, key.ToString() + ".ini");

                IniFiles iniReader = new IniFiles(filePath);
                if (iniReader.ValueExists(configSection, configKey))
                {
                    result = iniReader.ReadString(configSection, configKey, "");
                }
                else
                {
                    result = "";
                }

            }
            catch (Exception ex)
            {
                MyLog.ProReportCenterQH360.Print.Error("ReadIni Error:" + ex);
            }
            return result;
        }

        public static void WriteIni(DBKey key, string value)
        {
            try
            {
                // Only the write path creates the Config folder, so the first WriteIni for any key
                // makes it.
                if (!Directory.Exists(ConfigFolder))
                {
                    Directory.CreateDirectory(ConfigFolder);
                }
                string filePath = Path.Combine(ConfigFolder, key.ToString() + ".ini");

                IniFiles iniReader = new IniFiles(filePath);
                iniReader.WriteString(configSection, configKey, value);
            }
            catch (Exception ex)
            {
                MyLog.ProReportCenterQH360.Print.Error("WriteIni Error:" + ex);
            }

        }
    }
}
