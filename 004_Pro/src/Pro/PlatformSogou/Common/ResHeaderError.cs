using System.Collections.Generic;

namespace Pro.PlatformSogou.Common
{
    /// <summary>
    /// 搜狗 API 应答头里的失败码，按登录失败的原因分组。
    /// </summary>
    public static class ResHeaderError
    {
        /// <summary>
        /// 用户名或密码错误、账户不存在。
        /// </summary>
        public static readonly HashSet<int> DicUserAccountError = new HashSet<int> { 6, 7 };

        /// <summary>
        /// 开发者令牌无效或过期。
        /// </summary>
        public static readonly HashSet<int> DicUserTokenError = new HashSet<int> { 8, 9 };

        /// <summary>
        /// 账户没有授权使用 API，需要网页授权。
        /// </summary>
        public static readonly HashSet<int> DicUserNotAuth = new HashSet<int> { 10 };
    }
}
