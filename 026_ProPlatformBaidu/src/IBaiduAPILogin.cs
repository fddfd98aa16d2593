/*
 * Contract for signing in with account, password and token. Every overload returns a LoginModel,
 * and one takes a whole LoginModel as input.
 */
using Pro.PlatformBaidu.Enum;
using Pro.PlatformBaidu.Model;

namespace Pro.PlatformBaidu
{
    public interface IBaiduAPILogin
    {
        /* 重载登录方法重载集合 */
        LoginModel LoginAPI(string AccountName, string Password, string token);
        LoginModel LoginAPI(string AccountName, string Password, string _token, ELoginType loginType, bool ischangeAccountname = false);
        LoginModel LoginAPI(LoginModel loginModel);
    }
}
