using System.Collections.Generic;

namespace Pro.BidSogou.Bll.Download
{
    /// <summary>
    /// 账户下载解压后的文件，按内容分类（账户、计划、推广组、关键词、创意）。
    /// </summary>
    public class DownFileNames
    {
        public string FileFolderPath { get; set; }
        public List<string> AccountFilePaths { get; set; }
        public List<string> PlanFilePaths { get; set; }
        public List<string> GroupFilePaths { get; set; }
        public List<string> KeywordFilePaths { get; set; }
        public List<string> IdeaFilePaths { get; set; }

        public DownFileNames()
        {
            AccountFilePaths = new List<string>();
            PlanFilePaths = new List<string>();
            GroupFilePaths = new List<string>();
            KeywordFilePaths = new List<string>();
            IdeaFilePaths = new List<string>();
        }
    }

    /// <summary>
    /// 下载时缓存的计划或推广组信息：名称、移动出价比例及其类型、默认地域、推广组出价。
    /// </summary>
    public class DownToJson
    {
        public string NameStr { get; set; }
        public double RatioDub { get; set; }
        public int RatioType { get; set; }
        public int RegionsInt { get; set; }
        public double AdGroupPrice { get; set; }
    }
}
