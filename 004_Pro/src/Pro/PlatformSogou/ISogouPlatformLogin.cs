/*
 * Declares Sogou platform login without a token; overloads add a login type and a phone number,
 * and each returns a LoginModel.
 */
namespace Pro.PlatformSogou
{
    /// <summary>
    /// 搜狗平台登录接口
    /// </summary>
    public interface ISogouPlatformLogin
    {
        LoginModel LoginPlatform(string AccountName, string Password,bool ischangeAccountname=false);

        LoginModel LoginPlatform(string AccountName, string Password, ELoginType loginType,
                                   bool ischangeAccountname = false);

        /// <summary>
        /// Takes a phone number besides the account, password and login type.
        /// </summary>
        LoginModel LoginPlatform(string AccountName, string Password,
                            ELoginType loginType, string Phone, bool ischangeAccountname = false);

        LoginModel LoginPlatfrom(LoginModel loginModel);
    }
}
