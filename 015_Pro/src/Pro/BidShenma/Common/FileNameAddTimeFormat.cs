namespace Pro.BidShenma.Common
{
    /// <summary>
    /// 加在生成的文件名里的时间格式（同一文件夹的两次生成不会同名）。
    /// </summary>
    public static class FileNameAddTimeFormat
    {
        public const string FileNameTimeFormat4 = "yyyyMMddHHmmssfff";
    }
}
