/*
 * Contract for the FengChao login. Its overloads add a login mode, then phone and question
 * details, or take a whole LoginModel. Each returns a LoginModel, and ischangeAccountname defaults
 * to false.
 */
using Pro.PlatformBaidu.Enum;
using Pro.PlatformBaidu.Model;

namespace Pro.PlatformBaidu
{
    public interface IBaiduFengChaoLogin
    {
        /* 重载登录凤巢系统方法重载集合 */
        LoginModel LoginFengChao(string AccountName, string Password, bool ischangeAccountname = false);
        LoginModel LoginFengChao(string AccountName, string Password, ELoginType loginType, bool ischangeAccountname = false);
        LoginModel LoginFengChao(string AccountName, string Password, ELoginType loginType, string Phone, int QuestionID, string Question, bool ischangeAccountname = false);
        LoginModel LoginFengChao(LoginModel loginModel);
    }
}
