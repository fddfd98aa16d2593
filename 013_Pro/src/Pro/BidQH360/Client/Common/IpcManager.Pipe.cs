namespace Pro.BidQH360.Client.Common
{
    public partial class IpcManager
    {
        /// <summary>宿主外壳为本客户端开的管道名。</summary>
        private const string BidQH360_WPFClient_IPCPipeServerName = "BidQH360";
    }
}
