namespace Pro.BidQH360.AccountManager.Backup
{
    /// <summary>
    /// 检查备份文件完整性的时候返回的结果
    /// </summary>
    public class GenAndCheckFileResult
    {
        /// <summary>
        /// 压缩是否成功，默认不成功
        /// </summary>
        public bool IsSuccess { get; set; } = false;
        /// <summary>
        /// 源文件的大小
        /// </summary>
        public double FileSize { get; set; } = 0;
        /// <summary>
        /// 压缩完成后的文件大小
        /// </summary>
        public double ResCapacity { get; set; } = 0;
        /// <summary>
        /// 待压缩的文件大小
        /// </summary>
        public double SumCapacity { get; set; } = 0;
        /// <summary>
        /// 备份的uuid
        /// </summary>
        public string Uuid { get; set; }
        /// <summary>
        /// 备份的文件的路径
        /// </summary>
        public string FilePath { get; set; }
        /// <summary>
        /// 返回的内容
        /// </summary>
        public CreateFileStatus CreateFileStatus { get; set; }
    }
}
