using OfficeOpenXml;

namespace Pro.ProReportCenterQH360.Common
{
    /// <summary>
    /// Writes the report's data into the opened template workbook (ExcelHelper.WReportTemplate saves it after).
    /// </summary>
    public delegate void IReportTemplateCallBack(ExcelPackage package);
}
