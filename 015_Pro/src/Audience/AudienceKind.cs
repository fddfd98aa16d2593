namespace Audience
{
    internal enum AudienceKind
    {
        /// <summary>
        /// Starts at 1, so a zero value is neither kind.
        /// </summary>
        Conv = 1,//会话，对话次数 
        Customer = 2,//客资
        Keyword = 3,//关键词
        LandingPage = 4//落地页
    }
}
