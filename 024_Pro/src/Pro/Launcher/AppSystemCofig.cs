/*
 * Stores and reads two encrypted JSON values in UserData\UserTemp.ini under the application's base
 * directory: key mu in section user holds the remembered-user list and key set holds the app
 * settings. Writes serialize, encrypt and write the value. Reads reverse this and fall back to an
 * empty list or default settings when the folder or file, the key or the decrypted text is
 * missing, or when a logged exception occurs. Both settings methods also copy IsProxyOpen into
 * HttpRequestConfig, so reading or saving settings switches the HTTP proxy flag for the whole
 * process.
 */
using Pro.Common;
using Pro.Common.FileHelper;
using Pro.Common.HttpRequest;
using Pro.Common.Log;
using Pro.Bidding.Common;
using System;
using System.Collections.Generic;
using System.IO;

namespace Pro.Launcher
{
    public class AppSystemCofig
    {
        /// <summary>
        /// Overwrites the whole stored list, creating the folder on first save. Errors are logged
        /// without detail and swallowed, so callers cannot tell whether the save happened.
        /// </summary>
        internal static void SetTempUser(List<MUserTemp> tempuserList)
        {
            try
            {
                string jsonuser = MyJson.SerializeObject(tempuserList);
                jsonuser = MyEncryptor.Local.MyEncryption(jsonuser);
                string fpth = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserData");
                if (!Directory.Exists(fpth)) { Directory.CreateDirectory(fpth); }

                fpth = Path.Combine(fpth, "UserTemp.ini");

                IniFileHelper iniFileHelper = new IniFileHelper(fpth);
                iniFileHelper.WriteString("user", "mu", jsonuser);
            }
            catch
            {
                CommonLog.ServicesAPI.Print.Error("SetTempUser Error");
            }
        }

        internal static List<MUserTemp> GetTempUser()
        {
            try
            {
                string fpth = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserData");
                // A missing folder means nothing has been saved yet.
                if (!Directory.Exists(fpth)) { return new List<MUserTemp>(); }

                fpth = Path.Combine(fpth, "UserTemp.ini");
                IniFileHelper iniFileHelper = new IniFileHelper(fpth);
                string jsonuser = iniFileHelper.ReadString("user", "mu", string.Empty);
                if (string.IsNullOrEmpty(jsonuser))
                    return new List<MUserTemp>();
                jsonuser = MyEncryptor.Local.MyDecryption(jsonuser);
                if (string.IsNullOrEmpty(jsonuser))
                    return new List<MUserTemp>();
                return MyJson.Deserialize<List<MUserTemp>>(jsonuser);
            }
            catch
            { 
                CommonLog.ServicesAPI.Print.Error("GetTempUser Error");
                return new List<MUserTemp>();
            }
        }

        public static AppBidSettingItem GetAppSetting()
        {
            // Created before the try so the catch and finally blocks always have settings to
            // return and to read IsProxyOpen from; if deserialization throws, these defaults are
            // what is returned.
            AppBidSettingItem thiz = new AppBidSettingItem();
            try
            {
                string fpth = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserData");

                fpth = Path.Combine(fpth, "UserTemp.ini");
                // Unlike GetTempUser, this checks for the file itself and not only the folder.
                if (!File.Exists(fpth))
                    return thiz;

                IniFileHelper iniFileHelper = new IniFileHelper(fpth);
                string jsonuser = iniFileHelper.ReadString("user", "set", string.Empty);
                if (string.IsNullOrEmpty(jsonuser)) return thiz;
                jsonuser = MyEncryptor.Local.MyDecryption(jsonuser);
                if (string.IsNullOrEmpty(jsonuser)) return thiz;
                thiz = MyJson.Deserialize<AppBidSettingItem>(jsonuser);
                if (thiz == null)
                {
                    thiz = new AppBidSettingItem();
                    return thiz;
                }

                return thiz;
            }
            catch (Exception eee)
            {
                CommonLog.ServicesAPI.Print.Error("GetAppSetting Error", eee);
                return thiz;
            }
            finally
            {
                // Runs on every exit path, failures included, so the proxy flag always follows the
                // settings being returned, defaults included.
                if (HttpRequestConfig.IsProxyOpen != thiz.IsProxyOpen)
                    HttpRequestConfig.IsProxyOpen = thiz.IsProxyOpen;
            }
        }

        public static void SetAppSetting(AppBidSettingItem settingItem)
        {
            // A null item returns before the try, so the finally block does not run and the proxy
            // flag is left unchanged.
            if (settingItem == null)
                return;

            try
            {
                string jsonuser = MyJson.SerializeObject(settingItem);
                jsonuser = MyEncryptor.Local.MyEncryption(jsonuser);
                string fpth = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserData");
                if (!Directory.Exists(fpth)) { Directory.CreateDirectory(fpth); }

                fpth = Path.Combine(fpth, "UserTemp.ini");

                IniFileHelper iniFileHelper = new IniFileHelper(fpth);
                iniFileHelper.WriteString("user", "set", jsonuser);
            }
            catch (Exception ex)
            {
                CommonLog.ServicesAPI.Print.Error("SetAppSetting Error", ex);
            }
            finally
            {
                // Applied even when the write failed, so the in-memory proxy flag can differ from
                // what is on disk.
                if (HttpRequestConfig.IsProxyOpen != settingItem.IsProxyOpen)
                    HttpRequestConfig.IsProxyOpen = settingItem.IsProxyOpen;
            }

        }
    }
}
