using Pro.Common;

namespace Pro.PlatformSogou
{
	/// <summary>
	/// 声明方式必须为 public interface
	/// IsogouAPILogin 名字 为指定接口
	/// </summary>
	public interface ISogouAPILogin
	{
		LoginModel LoginAPI(string AccountName,string Password,string token);

        /// <summary>
        /// loginType selects whether the verification prompt is displayed while the SMS code is
        /// filled in automatically.
        /// </summary>
        LoginModel LoginAPI(string AccountName, string Password, string _token,ELoginType loginType,bool ischangeAccountname=false);

		LoginModel LoginAPI(LoginModel loginModel);
	}
}
