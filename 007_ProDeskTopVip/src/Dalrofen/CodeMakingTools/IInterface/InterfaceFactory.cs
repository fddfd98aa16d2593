/*
 * Keeps the plugin entry list as XML in ProInterface\Settings.xml under the application base
 * directory. Loading deserializes that list and returns an empty list on any error, so a missing
 * or malformed file never throws to callers. Write replaces the file with a list of one hard-coded
 * entry, serialized by XmlSerializer through a memory stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Text;
namespace Dalrofen.CodeMakingTools.IInterface
{
    /// <summary>
    /// 代码生成工具的设置
    /// </summary>
    public class ProjectSetting
    {
        /// <summary>
        /// 项目标识
        /// </summary>
        public string PID { get; set; }
        /// <summary>
        /// Plugin assembly file name; ClassName holds the full type name inside it, as in the entry
        /// Write produces.
        /// </summary>
        public string DLLFile { get; set; }
        public bool Visibility { get; set; }
        public string ClassName { get; set; }
    }
    
    /// <summary>
    /// 插件工具
    /// </summary>
    public class InterfaceFactory
    {
        private const string FILENAME = "Settings.xml";
        #region 从文件读取
        /// <summary>
        /// 从文件中读取数据
        /// </summary>
        /// <returns></returns>
        public static List<ProjectSetting> Loading()
        {
            try
            {
                string fileName = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"ProInterface\Settings.xml");
                using (StreamReader sr = new StreamReader(fileName))
                {
                    XmlSerializer xs = new XmlSerializer(typeof(List<ProjectSetting>));
                    // The file's root element must match what XmlSerializer writes for
                    // List<ProjectSetting>, which is the shape Write produces.
                    return xs.Deserialize(sr) as List<ProjectSetting>;
                }
            }
            catch (System.Exception)
            {
                return new List<ProjectSetting>();
            }
           
        } 
        #endregion
       
        /// <summary>
        /// 写入文件
        /// </summary>
        public static void Write()
        {
            List<ProjectSetting> list = new List<ProjectSetting>();
            // Visibility is not set here, so it is written as false.
            list.Add(new ProjectSetting() { PID = "注册内存云监控工具", DLLFile = "SMemoryMonitor.dll", ClassName = "SMemoryMonitor.ControlCenterClass" });

            MemoryStream ms = new MemoryStream();    //创建内存流
            string fileName, contents;
            XmlSerializer xs;
            try
            {
                fileName = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"ProInterface\Settings.xml");
                xs = new XmlSerializer(typeof(List<ProjectSetting>));
                xs.Serialize(ms, list);
                contents = UTF8Encoding.UTF8.GetString(ms.ToArray());
                // Any exception, such as a missing ProInterface folder, propagates to the caller;
                // the finally block still disposes the stream.
                File.WriteAllText(fileName, contents, UTF8Encoding.UTF8);
            }
            finally
            {
                ms.Dispose();
            }
        }
    }
}
