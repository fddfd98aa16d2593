using System.Linq;
using System.Security;
using System.Text;
using Pro.API.Shenma;

namespace Pro.ProShenma.Properties
{
    /// <summary>
    /// The Shenma module's texts: the prompts of delete and restore, and the region tree
    /// (provinces and their cities) as XML for the region editor.
    /// </summary>
    internal static class Strings
    {
        internal static string Shenma_Delete_OperTip
        {
            get { return "确定要删除选中的数据吗？删除后需上传才会同步到线上。"; }
        }

        internal static string Shenma_Restore_OperTip
        {
            get { return "确定要还原选中的数据吗？还原后将恢复为上次下载时的状态。"; }
        }

        /// <summary>
        /// &lt;Regions&gt; with one &lt;Province Name id&gt; per province and a &lt;City Name Code&gt;
        /// per city, read from the platform's region table.
        /// </summary>
        internal static string ShenmaEnum_Regions_Location
        {
            get
            {
                StringBuilder xml = new StringBuilder("<Regions>");
                foreach (MRegionCodeItem province in RegionManagerV3.AllRegionList.Where(r => r.arealevel == "1"))
                {
                    xml.AppendFormat("<Province Name=\"{0}\" id=\"{1}\">", SecurityElement.Escape(province.areaname), SecurityElement.Escape(province.areacode));
                    foreach (MRegionCodeItem city in RegionManagerV3.GetCityRegionsByCode(province.areacode))
                        xml.AppendFormat("<City Name=\"{0}\" Code=\"{1}\"/>", SecurityElement.Escape(city.areaname), SecurityElement.Escape(city.areacode));
                    xml.Append("</Province>");
                }
                xml.Append("</Regions>");
                return xml.ToString();
            }
        }
    }
}
