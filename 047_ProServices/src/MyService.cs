/*
 * Wraps calls to a remote HTTP service. Each request method builds a fresh header with GetHeader,
 * joins the base address with a controller path and an action, and passes both to ServiceRequest
 * along with the shared WebProxy. The static instance API holds the token pair created at
 * construction. UpdateStateStart starts a self-rescheduling timer that sends HEAD requests to the
 * state action with a growing delay.
 */
using Pro.Services.Model;
using RequestHeader = Pro.BidSogou.ServicesDeploy.RequestHeader;
using Pro.Common;
using Pro.ServicesAPI.ServicesDeploy;
using System;
using System.Drawing;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace Pro.Services
{
  internal class MyService
  {
    #region word
    const string doamin = "https://apiservice.example/";
    const string controller_User = "user/";
    const string controller_Sys = "sys/";

    System.Threading.Timer timerUpdateState;
    int runtime;
    #endregion

    #region constructions

    internal MyService()
    {
      Token = "YOUR_SERVICE_TOKEN";
      // A new GUID with its hyphens stripped gives a 32-character hex string, so each instance
      // gets its own value.
      AccessToken = System.Guid.NewGuid().ToString().Replace("-", "");
      // Raises the process-wide connection cap by 500 only while it is under 1000; for example, a
      // limit of 2 becomes 502.
      if (ServicePointManager.DefaultConnectionLimit < 1000)
        ServicePointManager.DefaultConnectionLimit += 500;
    }

    internal static MyService API = new MyService();
    public static string CurrentUserName = "";

    /// <summary>
    /// 通讯口令
    /// </summary>
    internal string Token { get; private set; }
    /// <summary>
    /// 小消息加密口令
    /// </summary>
    internal string AccessToken { get; private set; }

    /// <summary>
    /// 网络代理
    /// </summary>
    internal IWebProxy WebProxy { get; set; }

    #endregion

    #region common

    internal RequestHeader GetHeader()
    {
      var hd = new RequestHeader();
      hd.Token = Token;
      // The timestamp is taken on every call, and that same value is passed to AdvKeyEncrypt, so
      // both header fields come from one instant.
      hd.Timestamp = GetDatatimeToJavaCalendarTimeInMillis(System.DateTime.Now);
      hd.AccessToken = MyEncryptor.AdvKeyEncrypt(AccessToken, hd.Timestamp);
      return hd;
    }

    private string getUrlUser(string action)
    {
      // Plain concatenation: the action "logon" yields the base address followed by "user/logon".
      return doamin + controller_User + action;
    }
    private string getUrlSys(string action)
    {
      return doamin + controller_Sys + action;
    }

    private long GetDatatimeToJavaCalendarTimeInMillis(System.DateTime defValue)
    {
      // Subtracts the ticks of a fixed reference instant from the given local time and converts
      // the difference to milliseconds, truncated by the cast.
      System.TimeSpan span = new System.TimeSpan(defValue.Ticks - new System.DateTime(1970, 1, 1, 8, 0, 0).Ticks);
      return (long)span.TotalMilliseconds;
    }

    public int GetTag()
    {
      Random m = new Random();
      // The upper bound is exclusive, so results range from 10 to 98.
      return m.Next(10, 99);
    }
    #endregion

    #region 与服务器保持在线状态

    /// <summary>
    /// 启动通讯状态更新
    /// </summary>
    public void UpdateStateStart()
    {
      runtime = 1000;
      // A period of -1 makes the timer fire only once; the callback re-arms it with Change after
      // each request.
      timerUpdateState = new System.Threading.Timer(
          new System.Threading.TimerCallback(timerUpdateStateStart), false, runtime, -1);
    }

    private void timerUpdateStateStart(object value)
    {
      // Doubles the delay until it reaches the 60-second cap, so ticks come 1 s after start, then
      // 2, 4, 8, 16 and 32 s apart, then every 60 s.
      if (runtime < (1000 * 60))
      {
        runtime = runtime * 2;
        if (runtime > (1000 * 60))
          runtime = (1000 * 60);
      }
      ServiceRequest.HttpWebRequest(GetHeader(), RequestMethod.HEAD, getUrlSys("state"), null, 0, Encoding.UTF8, WebProxy);

      timerUpdateState.Change(runtime, -1);
    }
    #endregion

    public System.Drawing.Image image()
    {
      return ServiceRequest.HttpWebRequestImage(GetHeader(), getUrlUser("image"), 0, Encoding.UTF8, WebProxy);
    }

    internal ResponseData logon(Model.ReqLogon m)
    {
      return ServiceRequest.HttpWebRequest(GetHeader(), RequestMethod.POST, getUrlUser("logon"), m, 0, Encoding.UTF8, WebProxy);
    }

    internal ResponseData sendsms(Model.ReqSMS m)
    {
      return ServiceRequest.HttpWebRequest(GetHeader(), RequestMethod.POST, getUrlUser("sendsms"), m, 0, Encoding.UTF8, WebProxy);
    }

    internal ResponseData register(Model.ReqRegister m)
    {
      return ServiceRequest.HttpWebRequest(GetHeader(), RequestMethod.POST, getUrlUser("register"), m, 0, Encoding.UTF8, WebProxy);
    }

    internal ResponseData validate(Model.ReqValidate m)
    {
      return ServiceRequest.HttpWebRequest(GetHeader(), RequestMethod.POST, getUrlUser("validate"), m, 0, Encoding.UTF8, WebProxy);
    }

    internal ResponseData updatepassword(Model.ReqUpdatePassword m)
    {
      return ServiceRequest.HttpWebRequest(GetHeader(), RequestMethod.POST, getUrlUser("updatepassword"), m, 0, Encoding.UTF8, WebProxy);
    }

    public Model.UInfo GetUserInfo()
    {
      ResponseData rp =  ServiceRequest.HttpWebRequest(GetHeader(), RequestMethod.POST, getUrlUser("getuserinfo"), string.Empty, 0, Encoding.UTF8, WebProxy);
      // Only a Successful status yields a deserialized body; any other status returns null, so
      // callers must check for it.
      if (rp.Header.Status == ResultEnum.Successful)
        return MyJson.Deserialize<Model.UInfo>(rp.Body);
      return null;
    }

    internal ResponseData SetUserInfo(Model.ReqUInfo m)
    {
      return ServiceRequest.HttpWebRequest(GetHeader(), RequestMethod.POST, getUrlUser("setuserinfo"), m, 0, Encoding.UTF8, WebProxy);
    }
  }
}
