/*
 * Copies a named .xlsx template from the ReportTemplate folder next to the executable onto a
 * target path. It can then open that target as an EPPlus ExcelPackage, let a callback fill it, and
 * save it. InitReportTemplate is meant to run first, because WReportTemplate refuses a path that
 * does not exist. Both methods log failures and return false.
 */
using Pro.Log;
using Pro.ProReportCenterQH360.Enum;
using System;
using System.IO;
using OfficeOpenXml;
using Pro.Common.Extensions;

namespace Pro.ProReportCenterQH360.Common
{
    public class ExcelHelper
    {
        /// <summary>
        /// 注意区分大小写和路径
        /// </summary>
        static string ReportTemplatePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ReportTemplate");
        /// <summary>
        /// 初始化模版到指定路径
        /// </summary>
        /// <param name="targetpath">指定路径</param>
        /// <param name="templatetype">模版类型</param>
        /// <returns></returns>
        public static bool InitReportTemplate(string targetpath, ReportTemplateType templatetype)
        {

            // The template file is named after the enum value, so ReportTemplateType.Month
            // resolves to Month.xlsx.
            string templatepath = Path.Combine(ReportTemplatePath, templatetype.ToString() + ".xlsx");
            //检查模版文件是否存在
            if (!File.Exists(templatepath))
            {
                MyLog.ProReportCenterQH360.Print.Error(templatetype.ToString() + "模版源文件不存在");
                return false;
            }

            FileInfo targetfileInfo = new FileInfo(targetpath);
            // A new target gets its missing directory created. An existing target is deleted and
            // replaced, and a failure such as a locked file is logged and returns false.
            if (!targetfileInfo.Exists)
            {
                if (!Directory.Exists(targetfileInfo.DirectoryName))
                {
                    Directory.CreateDirectory(targetfileInfo.DirectoryName);
                }
                File.Copy(templatepath, targetpath,true);
            }
            else
            {
                try
                {
                    if (File.Exists(targetpath))
                    {
                        File.Delete(targetpath);
                    }
                    File.Copy(templatepath, targetpath, true);
                    return true;
                }
                catch (Exception ex)
                {
                    MyLog.ProReportCenterQH360.Print.Error("目标文件已经存在");
                    return false;
                }
            }
            return true;
        }



        /// <summary>
        /// 向指定路径的模版写入数据
        /// </summary>
        /// <param name="targetpath">指定路径</param>
        /// <param name="callback">回调事件写入Excel方法</param>
        /// <returns></returns>
        public static bool WReportTemplate(string targetpath, IReportTemplateCallBack callback)
        {

            try
            {
                if (!(File.Exists(targetpath)))
                {
                    MyLog.ProReportCenterQH360.Print.Error("文件不存在");
                    return false;
                }

                FileInfo file = new FileInfo(targetpath);
                using (ExcelPackage package = new ExcelPackage(file))
                {
                    if (callback != null)
                    {
                        // With a null callback the workbook is still opened and saved unchanged.
                        callback(package);

                    }
                    package.Save();
                }
                return true;
            }
            catch (Exception ex)
            {
                // Exceptions from opening the package, the callback or Save are logged and
                // returned as false.
                MyLog.ProReportCenterQH360.Print.Error("WReportTemplate", ex);
                return false;
            }


        }

    }
}
