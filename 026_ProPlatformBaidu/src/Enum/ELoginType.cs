/*
 * Login mode passed to the login overloads; default(ELoginType) is None.
 */
namespace Pro.PlatformBaidu.Enum
{
    /* 定义登录类型 */
    public enum ELoginType
    {
        None = 0,
        AutoLoginShowDisplay = 1,
        AutoLoginNoneDisplay = 2,
        AutoLoginMsgDisplay = 3
    }
}
