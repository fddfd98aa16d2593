namespace Pro.ProBaidu.SynOnline.Upload
{
    /// <summary>
    /// 上传结果列表中的一条消息：计数或错误
    /// </summary>
    public class ShowViewMessage
    {
        public bool IsErrorMessage { get; set; }
    }
}
