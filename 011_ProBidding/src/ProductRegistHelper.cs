/*
 * Looks up a file path stored as a value under a LocalMachine registry subkey, built from a fixed
 * prefix plus the given code, and returns that file or a named sibling file in its folder. Any
 * missing key, value or file gives an empty string instead of an exception.
 */
using System;
using System.IO;

namespace Pro.Bidding
{
    public class ProductRegistHelper
    {
        /// <summary>
        /// 获取注册信息
        /// </summary>
        public static string getRegistFileName(string _mutexCode, string fileReplaceName = "")
        {
            string regist = Strings.ResourceStrings.e6M0VJo4So(0) + _mutexCode;
            object pathObj = readRegistKey(regist, Strings.ResourceStrings.e6M0VJo4So(108));
            if (pathObj == null) return string.Empty;

            string pathFile = pathObj.ToString();

            // The separator must appear after position 0, so a value that lacks it or starts with
            // it is rejected.
            if (string.IsNullOrEmpty(pathFile) || pathFile.IndexOf(Strings.ResourceStrings.e6M0VJo4So(134)) <= 0)
            {
                return string.Empty;
            }
            else if (string.IsNullOrEmpty(fileReplaceName) && File.Exists(pathFile))
            {
                return pathFile;
            }
            else
            {
                // Reached when a replacement name is given or the stored file is missing; with an
                // empty name, Path.Combine returns the folder itself, which File.Exists reports as
                // false.
                string dir = pathFile.Substring(0, pathFile.LastIndexOf(Strings.ResourceStrings.e6M0VJo4So(134)));
                dir = Path.Combine(dir, fileReplaceName);

                if (File.Exists(dir))
                {
                    return dir;
                }
                else
                {
                    return string.Empty;
                }


            }
        }


        //扫描读取注册表获取软件位置
        private static object readRegistKey(string subKeyPath, string valueName)
        {
            try
            {
                // OpenSubKey opens read-only and gives null when the subkey is absent.
                Microsoft.Win32.RegistryKey product = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(subKeyPath);
                if (product == null) return null;

                return product.GetValue(valueName);
            }
            catch (Exception e)
            {
                // Read errors are logged and turned into null, so the caller returns an empty
                // string.
                Common.BiddingLog.Common.Print.Error(Strings.ResourceStrings.e6M0VJo4So(140), e);
                return null;
            }
        }


    }
}
