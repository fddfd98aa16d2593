/*
 * Keeps one application-wide FxMaliciousItem, read from and written to MaliciousXml.xml with
 * XmlSerializer. The static constructor fixes the path and loads the file the first time the class
 * is used. InitSettingData reloads the file, and SaveSettingsData writes SettingItem back. Read
 * and write errors are logged rather than thrown, so callers get no exception.
 */
using Pro.Log;
using System;
using System.IO;
using System.Xml.Serialization;

namespace Pro.ProPreventMaliciousClick.Common
{
    /// <summary>
    /// 配置文件Xml管理
    /// </summary>
    public class MaliciousXmlManage
    {
        #region 配置文件设置

        /// <summary>
        /// XML文件路径
        /// </summary>
        private static string path;

        /// <summary>
        /// 当前配置信息
        /// </summary>
        private static FxMaliciousItem _settingItem;

        /// <summary>
        /// 当前配置信息
        /// </summary>
        public static FxMaliciousItem SettingItem
        {
            get { return _settingItem; }
            set { _settingItem = value; }
        }

        #endregion 配置文件设置

        #region 构造函数

        static MaliciousXmlManage()
        {
            try
            {
                // The path is built from the application base directory rather than the working
                // directory, so it does not depend on where the process was started.
                path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MaliciousXml.xml");
                //读取
                InitSettingData();
            }
            catch (Exception ex)
            {
                MyLog.MyAgainstServer.Print.Error("配置文件读取文件错误！{0}", ex);
            }
        }

        /// <summary>
        /// 初始化配置信息
        /// </summary>
        public static void InitSettingData()
        {
            #region 读取配置数据

            try
            {
                // If the file is missing or malformed, the error is logged and _settingItem keeps
                // its earlier value, which is null on the very first load.
                using (StreamReader reader = new StreamReader(path))
                {
                    XmlSerializer xmlFormat = new XmlSerializer(typeof(FxMaliciousItem));
                    _settingItem = (FxMaliciousItem)xmlFormat.Deserialize(reader);
                }
            }
            catch (Exception ex)
            {
                MyLog.MyAgainstServer.Print.Error("配置文件转换Model错误！{0}", ex);
            }

            #endregion 读取配置数据
        }

        /// <summary>
        /// 保存配置信息
        /// </summary>
        public static void SaveSettingsData()
        {
            #region 保存配置数据

            try
            {
                // StreamWriter creates the file or overwrites it completely with the serialized
                // SettingItem.
                using (TextWriter textWriter = new StreamWriter(path))
                {
                    XmlSerializer xmlFormat = new XmlSerializer(typeof(FxMaliciousItem));
                    xmlFormat.Serialize(textWriter, SettingItem);
                }
            }
            catch (Exception ex)
            {
                MyLog.MyAgainstServer.Print.Error("配置文件存储错误！{0}", ex);
            }

            #endregion 保存配置数据
        }

        #endregion 构造函数
    }

    /// <summary>
    /// 序列化模型
    /// </summary>
    [Serializable]
    public class FxMaliciousItem
    {
        /// <summary>
        /// 默认账号
        /// </summary>
        [XmlElement]
        public string AccountID { get; set; }
    }
}
