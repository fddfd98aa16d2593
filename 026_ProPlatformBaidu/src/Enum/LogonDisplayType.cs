/*
 * Names the check a login result shows: image code, message code or question.
 */
namespace Pro.PlatformBaidu.Enum
{
    /// <summary>
    /// 登录结果显示类型
    /// </summary>
    public enum LogonDisplayType
    {
        ImageCode,
        MessageCode,
        Question,
    }
}
