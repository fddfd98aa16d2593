/*
 * Declares direct Sogou API login, returning a LoginModel from credentials plus a token, or from a
 * LoginModel.
 */
namespace Pro.PlatformSogou
{
    /// <summary>
    /// 直接通过搜狗API进行登录的接口
    /// </summary>
    public interface ISogouAPILogin
    {
        LoginModel LoginAPI(string AccountName, string Password,string token);

        /// <summary>
        /// Adds a login type; ischangeAccountname defaults to false when omitted.
        /// </summary>
        LoginModel LoginAPI(string AccountName, string Password, string _token, ELoginType loginType, bool ischangeAccountname = false);

        LoginModel LoginAPI(LoginModel loginModel);
    }
}
