/*
 * Carries the settings for one account's download request.
 */
namespace Pro.BidShenma.Client.Controls.Download
{
    public class DownloadPara
    {
        /// <summary>
        /// Read-only, so it is BaiduSem whatever the caller sets.
        /// </summary>
        public Jw.Common.EPlatform Platform => Jw.Common.EPlatform.BaiduSem;

        public long AccID { get; set; }

        public string AccName { get; set; }

        /// <summary>
        /// true:过滤无消费的投放计划
        /// </summary>
        public bool FilterPlan { get; set; }

        /// <summary>
        /// 投放计划ID或单元id或关键词ID 默认为投放计划ID
        /// </summary>
        public long[] ItemIds { get; set; }

        /// <summary>
        /// 删除本地物料
        /// </summary>
        public bool DelLocalData { get; set; }

        /// <summary>
        /// 文件夹参数
        /// </summary>
        public uint FileController { get; set; } = 0;
    }
}
