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
