// Stand-in for the 360 ad platform SDK's client settings (Jwsem.qh360api.ICore.APIConfig): the application key the client
// registers its accounts under; nothing sets it here, so it stays empty.
namespace Jwsem.qh360api.ICore
{
    public static class APIConfig
    {
        public static string ApiKey { get; set; } = string.Empty;
    }
}
