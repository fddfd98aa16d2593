using System.IO;

namespace Pro.Common
{
    /// <summary>
    /// The running product: its edition and version (set at start) and the folders and web pages that follow from
    /// them. Each product keeps its data in a folder of its own under the user's local application data.
    /// </summary>
    public static class ProSystemConfig
    {
        public static ProTypeEnum ProType { get; set; }

        public static Version ProVersion { get; set; }

        /// <summary>
        /// The product's web page.
        /// </summary>
        public static string ProWebUrl { get; set; } = "https://bidtool.example/";

        /// <summary>
        /// The web page of the bidding service.
        /// </summary>
        public static string MiredorWebUrl { get; set; } = "https://bidtool.example/";

        /// <summary>
        /// The Sogou pages the bid client's web channel opens (016): the PC and mobile search-result pages (the keyword
        /// follows) and the promotion back office's home page. They point at this machine until the installation sets
        /// them.
        /// </summary>
        public static string SogouPcSearchUrl { get; set; } = "http://127.0.0.1/web?query=";

        public static string SogouMobileSearchUrl { get; set; } = "http://127.0.0.1/web/searchList.jsp?keyword=";

        public static string SogouHomeUrl { get; set; } = "http://127.0.0.1/";

        /// <summary>
        /// The name of the product's folder under local application data (the edition's name).
        /// </summary>
        public static string GetTypeFolder()
        {
            return ProType.ToString();
        }

        /// <summary>
        /// Where downloaded account reports are kept.
        /// </summary>
        public static string ProDownAccountReportPath => Path.Combine(DataFolder, "DownAccountReport");

        /// <summary>
        /// Where reports synchronized with the service are kept.
        /// </summary>
        public static string ProSynaReportPath => Path.Combine(DataFolder, "SynaReport");

        /// <summary>
        /// Where the images picked for ads (sitelink images) are kept.
        /// </summary>
        public static string ProSubImagePath => Path.Combine(DataFolder, "SubImage");

        private static string DataFolder =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), GetTypeFolder());
    }
}
