/*
 * Implements the bidding interface for Sogou accounts by checking account, plan, group and keyword
 * state through the Sogou API and writing new keyword prices back. Every API call starts from
 * getAuthHeader, which builds credentials from the project settings entry for the account. The
 * position methods log in under a shared lock, fetch a live-preview page through a queue manager
 * and hand GetHtmlLogin in as the login callback. They then decode and parse that page into an ad
 * position against the account's idea URLs. Most methods catch every exception, log it and return
 * a failure status or null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using Pro.API.Sogou;
using Pro.API.Sogou.Common;
using Pro.Log;
using Pro.Model.Bidding;
using Pro.Model.ProConfig;
using Pro.ProBiddingAd.Common;
using RegionBiddingManager = Jwsem.sogouapi.Common.RegionBiddingManager;
using MyHtmlManager = Pro.ProBiddingAd.Shenma.MyHtmlManager;
using Pro.BidSogou.Common.BidOperation;
using Pro.ProBiddingAd.Sogou.Common;
using Pro.ProjectInterfaces;
using Pro.PromotePlatformSogou;
using Pro.RoutedProtocol;
using Services = Pro.API.Sogou.Services;
using CpcPlanService = Pro.API.Sogou.CpcPlanService;
using CpcGrpService = Pro.API.Sogou.CpcGrpService;
using CpcService = Pro.API.Sogou.CpcService;

namespace Pro.ProBiddingAd.Sogou
{
    using Services = Pro.API.Sogou.Services;
    internal class BiddingSogouInstance : InterfaceBidding
    {
        /// <summary>
        /// Any exception, including the one getAuthHeader throws for an account with no Sogou
        /// setting, becomes AccountGetInterface; otherwise the status comes straight from
        /// BidGetAccountInf.
        /// </summary>
        public ECompleteStatus GetVerifyAccount(long accountid)
        {
           
            try
            {
                var x= BidGetAccountInf.GetValidAccountInf(accountid,getAuthHeader(accountid));
                return x;
            }
            catch (Exception ex)
            {
                MyLog.BiddingSogou.Print.Error("访问搜狗 GetAccountInfo API 失败:", ex);
                return ECompleteStatus.AccountGetInterface;
            }
        }

        /// <summary>
        /// Builds the list of landing hosts that mark the account's own ads. Configured second
        /// links come first, and then the distinct hosts of the group's idea URLs from the
        /// database.
        /// </summary>
        public List<string> GetIdeaUrls(long accountid, long groupid, bool ismobile, MSecondUrl mSecondUrl)
        {
            var urls = new List<string>();

            //处理二链
            mSecondUrl = BidSecondUrlConfig.GetSecondUrl(accountid);
            // The incoming mSecondUrl argument has just been replaced by the configured value, so
            // only the account's stored second-link settings decide this branch.
            if (mSecondUrl!=null && mSecondUrl.SecondUrls.Count>0)
            {
                urls.AddRange(mSecondUrl.SecondUrls);
                // With IsOnlySecondUrl set, the database idea URLs are never read, so the result
                // holds only the configured links.
                if (mSecondUrl.IsOnlySecondUrl)
                {
                    return urls;
                }
            }

            var ideaurls = Bll.Sogou.BIdea.GetUrlListByAdgroupId(new Pro.Model.DBKey()
            {
                Type = Pro.Model.DBType.Sogou,
                Key = accountid.ToString()
            },groupid);
            if (ideaurls==null || ideaurls.Count<=0)
            {
                return urls;
            }

            // Ideas are reduced to their host and added once each; for example, two ideas on the
            // same host with different paths give one entry, and ideas whose host cannot be
            // extracted are skipped.
            foreach (var item in ideaurls)
            {
                var hosturl = UrlAdValidation.GetHostUrl(item);
                if (string.IsNullOrEmpty(hosturl))
                {
                    continue;
                }
                // The Contains check also covers the second links added above, so a host that is
                // already configured is not listed twice.
                if (!urls.Contains(hosturl))
                {
                    urls.Add(hosturl);
                }
            }
            return urls;
        }

        /// <summary>
        /// Reads one plan by id and maps its status to a completion code. ratioprice receives the
        /// plan's mobile price rate, and plantform is always reset to 0.
        /// </summary>
        public ECompleteStatus GetVerifyCampaign(long accountid, long campaignid, ref double ratioprice, ref int plantform)
        {
            plantform = 0;
            try
            {
                SogouAuthHeader authHeader = getAuthHeader(accountid);
                var cpcPlanService = new Services.ServiceCpcPlan(authHeader);
                CpcPlanService.CpcPlanType[] cpcplanType = new CpcPlanService.CpcPlanType[0];
                MyResHeader resHeader = null;
                // The call is repeated for as long as it returns a null header. Failures reported
                // in a non-null header are logged, but they end the loop just like a success.
                while (resHeader==null)
                {
                    resHeader = cpcPlanService.GetCpcPlanByCpcPlanId(new long[] { campaignid }, ref cpcplanType);

                    if (resHeader.failures != null)
                    {
                        foreach (MyFailure fail in resHeader.failures)
                        {
                            MyLog.BiddingSogou.Print.Error("访问搜狗 GetCpcPlanByCpcPlanId API 失败:" + fail.code + ":" + fail.ToString());
                        }
                    }
                }

              
                // An empty result counts as a failure even when the header reports no error.
                if (resHeader.IsFail || cpcplanType == null || cpcplanType.Length <= 0)
                {
                    return ECompleteStatus.Campaign_GetPrice;
                }
                CpcPlanService.CpcPlanType cpcplan = cpcplanType[0];
                ratioprice = cpcplanType[0].mobilePriceRate;

                // Only normal, updateFail and pause have their own codes; any other plan status,
                // like any API failure, returns Campaign_GetPrice.
                switch (cpcplan.status)
                {
                    case (int)StatusType.normal:
                        return ECompleteStatus.OK;
                    case (int)StatusType.updateFail:
                        return ECompleteStatus.Campaign_Fail;
                    case (int)StatusType.pause:
                        return ECompleteStatus.Campaign_pause;
                    default:
                        return ECompleteStatus.Campaign_GetPrice;
                }
            }
            catch (Exception ex)
            {
                MyLog.BiddingSogou.Print.Error("访问搜狗 GetCpcPlanByCpcPlanId API 失败", ex);
                return ECompleteStatus.Campaign_GetPrice;
            }
        }

        /// <summary>
        /// Reads one ad group by id. price stays at -1 unless the group is normal, in which case it
        /// receives the group's maxPrice. platform is reset to -1, and groupratio is not changed.
        /// </summary>
        public ECompleteStatus GetVerifyAdGroup(long accountid, long adgroupid, out double price, ref double groupratio,ref int platform)
        {
            platform = -1;
            price = -1;
            try
            {
                var cpcgrptype = new CpcGrpService.CpcGrpType[0];
                SogouAuthHeader authHeader = getAuthHeader(accountid);
                var cpcgrpService =  new Services.ServiceCpcGrp(authHeader);
                MyResHeader resHeader = null;
                while (resHeader==null)
                {
                    resHeader = cpcgrpService.GetCpcGrpByCpcGrpId(new long[] { adgroupid }, ref cpcgrptype);

                    if (resHeader.failures != null)
                    {
                        foreach (MyFailure fail in resHeader.failures)
                        {
                            MyLog.BiddingSogou.Print.Error("访问搜狗GetCpcGrpByCpcGrpId API 失败:" + fail.code + ":" + fail.ToString());
                        }
                    }
                }

                if (resHeader.IsFail || cpcgrptype == null || cpcgrptype.Length <= 0)
                {
                    return ECompleteStatus.AdGroup_GetPrice;
                }
                // Paused and offline groups get their own codes, and every other status returns
                // AdGroup_UnKnowStatus, the same code that an exception produces.
                switch (cpcgrptype[0].status)
                {
                    case (int)CpcGrpStatusType.normal:
                        price = cpcgrptype[0].maxPrice;
                        return ECompleteStatus.OK;
                    case (int)CpcGrpStatusType.pause:
                        return ECompleteStatus.AdGroup_Pause;
                    case (int)CpcGrpStatusType.offline:
                        return ECompleteStatus.AdGroup_OffLine;
                    default:
                        return ECompleteStatus.AdGroup_UnKnowStatus;
                }
            }
            catch (Exception ex)
            {
                MyLog.BiddingSogou.Print.Error("访问搜狗GetCpcGrpByCpcGrpId API 失败", ex);
                return ECompleteStatus.AdGroup_UnKnowStatus;
            }
        }

        /// <summary>
        /// Reads one keyword and copies its price, status, quality and PC and mobile visit URLs
        /// into the out parameters. It then chooses a completion code from the status and the
        /// bidding way. The out values are defaulted first, so they are set even on failure or
        /// exception.
        /// </summary>
        public ECompleteStatus GetVerifyKeyword(long accountid,long keywordid, EBiddingWays way, out double price,out int status,out int qualityscope, out string visitpcurl, out string visitmobileurl)
        {
            price = -1;
            status = (int)CpcStatusType.enabled;
            qualityscope = 0;
            visitpcurl = string.Empty;
            visitmobileurl = string.Empty;
            try
            {
                CpcService.CpcType[] cpctype = new CpcService.CpcType[0];
                SogouAuthHeader authHeader = getAuthHeader(accountid);
                //API验证推词
                var cpcService = new Services.ServiceCpc(authHeader);
                MyResHeader resHeader = null;
                while (resHeader==null)
                {
                    resHeader = cpcService.GetCpcByCpcId(new long[] { keywordid }, (int)SortBy.none, ref cpctype);

                    if (resHeader.failures != null)
                    {
                        foreach (MyFailure fail in resHeader.failures)
                        {
                            MyLog.BiddingSogou.Print.Error("访问搜狗API GetCpcByCpcId 失败:" + fail.code + ":" + fail.ToString());
                        }
                    }
                }


                if (resHeader.IsFail || cpctype == null || cpctype.Length <= 0)
                {
                    // Failure code 1020027 on the first reported failure is the only API failure
                    // with its own result, Keyword_IllegalAccess; every other failure or empty
                    // result gives Keyword_GetPrice.
                    if (resHeader.failures != null && resHeader.failures.Count>0 && resHeader.failures[0].code == 1020027)
                    {
                        return ECompleteStatus.Keyword_IllegalAccess;
                    }
                    return ECompleteStatus.Keyword_GetPrice;
                }
                price = cpctype[0].price;
                status = cpctype[0].status;
                // cpcQuality is cast to int, which drops any fractional part of the quality value.
                qualityscope = (int)cpctype[0].cpcQuality;
                visitpcurl = cpctype[0].visitUrl;
                visitmobileurl = cpctype[0].mobileVisitUrl;

                MyLog.BiddingSogou.Print.Error("验证关键词“" + cpctype[0].cpc + "”此时的状态是："+ status);
                // The two groups of ways accept different review states as OK. prepare and seve
                // accept unqualified and qualifying, while website and websiteprepare accept
                // unqualified and qualifieding and map qualifying to Keyword_StatusDaiShenHe.
                switch (way)
                {
                    case EBiddingWays.prepare:
                    case EBiddingWays.seve:
                        //目标网站竞价
                        switch (status)
                        {
                            case (int)CpcStatusType.unqualified://审核未通过
                            case (int)CpcStatusType.qualifying://待审核
                                return ECompleteStatus.OK;
                            case (int)CpcStatusType.expired:
                                return ECompleteStatus.Keyword_Expired;
                            case (int)CpcStatusType.enabled://"已启用"
                                return ECompleteStatus.Keyword_buXuYao;
                            case (int)CpcStatusType.pause:
                                return ECompleteStatus.Keyword_pause;
                            case (int)CpcStatusType.deleted:
                                return ECompleteStatus.Keyword_Deleted;
                            case (int)CpcStatusType.qualifieding:
                                return ECompleteStatus.Keyword_StatusJiaoLI;
                        }
                        break;
                    case EBiddingWays.website:
                    case EBiddingWays.websiteprepare:
                        //域名出价
                        switch (status)
                        {
                            case (int)CpcStatusType.unqualified://审核未通过
                            case (int)CpcStatusType.qualifieding:
                                return ECompleteStatus.OK;
                            case (int)CpcStatusType.expired:
                                return ECompleteStatus.Keyword_Expired;
                            case (int)CpcStatusType.enabled:
                                return ECompleteStatus.Keyword_buXuYao;
                            case (int)CpcStatusType.pause:
                                return ECompleteStatus.Keyword_pause;
                            case (int)CpcStatusType.deleted:
                                return ECompleteStatus.Keyword_Deleted;
                            case (int)CpcStatusType.qualifying:
                                return ECompleteStatus.Keyword_StatusDaiShenHe;
                        }
                        break;
                }
                // Reached by any status not listed in the inner switch and by any way outside the
                // four handled, so unknown cases are reported as paused.
                return ECompleteStatus.Keyword_pause;
            }
            catch (Exception ex)
            {
                MyLog.BiddingSogou.Print.Error("访问搜狗API GetCpcByCpcId 失败", ex);
                return ECompleteStatus.Keyword_GetPrice;
            }
        }

        /// <summary>
        /// Always returns null, so callers get no ad position from this method.
        /// </summary>
        public MADPostion GetADPostionSearchEngine(string keyword, List<string> ideaurls, List<string> rivalsurls)
        {
            return null;
        }

        /// <summary>
        /// Finds where the keyword's ads rank on the live-preview page for one region. It resolves
        /// the region, ensures a logged-in session, fetches the page with retries, decodes it if it
        /// came from the API, then parses it and matches it against ideaurls. The page is saved to
        /// a file and its name recorded. Any failure is logged and returns null.
        /// </summary>
        public MADPostion GetADPostionWebManager(long accountid, long groupid, long keywordid, string keyword,
            List<string> ideaurls, List<string> rivalsurls, string region)
        {
            try
            {
                var authHeader = getAuthHeader(accountid);
                int id;
                // A region that is not an integer falls back to "1000". That code ends in "000",
                // so it skips the city lookup below.
                if (!int.TryParse(region,out id))
                {
                    region = "1000";
                }
                var r = RegionBiddingManager.GetRegionByCode(Convert.ToInt32(region));
                if (r == null)
                {
                    throw new Exception("解析推广地区失败，没有对应地域代码[" + region + "]的投放地区！");
                }
                var isguojiayuanshi = false;
                // Codes not ending in "000" need a city code. Every key of the parent region's map
                // is tested against the region text, and when several keys match, the last one
                // found wins. If none matches, an exception is thrown and the method returns null.
                if (!region.EndsWith("000"))
                {
                    var citycode = "";
                    // Indexing CityWebCodeDic by ParentName throws if the parent has no entry,
                    // which also ends in the catch block.
                    foreach (var item in RegionBiddingManager.CityWebCodeDic[r.ParentName].Keys)
                    {
                        if (r.Text.Contains(item))
                        {
                            citycode = RegionBiddingManager.CityWebCodeDic[r.ParentName][item];
                        }
                    }

                    if (!string.IsNullOrEmpty(citycode))
                    {
                        r.CityCode = citycode;
                        r.WebCode = "0000000000000000000000000000000000";
                        isguojiayuanshi = false;
                    }
                    else
                    {
                        throw new Exception("找不到" + r.Text + "的实况地域编码！");
                    }
                }

                // The login check and login share one lock, so concurrent callers cannot start
                // overlapping logins; the session is reused when IsLogon already reports true.
                lock (MyServicePath.Lock_Cookies_logon)
                {
                    //登录
                    if (!MyServicePath.IsLogon())
                    {
                        //登录 rightRetry true
                        MyServicePath.GetLogonModel(authHeader.Username, authHeader.Password);
                    }
                }
                // Under the stop-map lock, a username without an entry gets a timestamp one day
                // before now; an existing entry is left unchanged.
                lock (BQueueManager.sogoupreviewstoplock)
                {
                    if (!BQueueManager.StopDic.ContainsKey(authHeader.Username))
                    {
                        BQueueManager.StopDic.Add(authHeader.Username, DateTime.Now.AddDays(-1));
                    }
                }
                SogouHtmlResult htmlModel = new SogouHtmlResult();
                // Fetching repeats until some HTML comes back, at most five times (GetPreviewHtml
                // spaces the calls a second apart); then the method gives up.
                int tries = 5;
                while (string.IsNullOrEmpty(htmlModel.Html))
                {
                    if (tries-- <= 0)
                    {
                        throw new Exception("搜狗推广实况未取得页面！");
                    }
                    htmlModel = BQueueManager.GetPreviewHtml(authHeader, keyword, r.WebCode, r.CityCode, GetHtmlLogin, isguojiayuanshi);
                }
                // The wait after a fetch is 3 seconds for a page not obtained through the API and
                // 1 second for an API page, so it holds up the calling thread.
                if (!htmlModel.IsAPI)
                {
                    Thread.Sleep(3000);
                }
                else
                {
                    Thread.Sleep(1000);
                }
                if (htmlModel.IsAPI)
                {
                    // Only API pages are decoded, and this desktop path passes true; the mobile
                    // path passes false.
                    htmlModel.Html = DecodeSogouHtml.Decode(htmlModel.Html, true);
                }

                //解析HTML
                var searchresult = MyServicePath.GetAdSearchBean(htmlModel.Html);
                var adpostion = MyServicePath.GetAdPostion(searchresult, ideaurls);
                // The position is stamped with an empty task id and the searched keyword. The raw
                // page is written to disk, and the name of the written file is stored with the
                // result.
                adpostion.ServiceTaskId = string.Empty;
                adpostion.Keyword = keyword;
                adpostion.FileName = MyHtmlManager.Write(htmlModel.Html);
                return adpostion;

            }
            catch (Exception ex)
            {
                MyLog.BiddingSogou.Print.Error("推广地域编码【" + region + "】 解析搜索引擎页面失败 GetADPostionSearchEngine 失败", ex);
                return null;
            }
        }

        /// <summary>
        /// Login callback handed to GetPreviewHtml. It returns the page HTML only when the login
        /// service reports Succeed, and an empty string when the result is null or the state is
        /// anything else.
        /// </summary>
        private string GetHtmlLogin(SogouLoginInfo sogouLogin)
        {
            HtmlResult loginResult = null;

            loginResult = MyServicePath.LoginService(sogouLogin.UserName, sogouLogin.UserPsd, sogouLogin.Keyword, sogouLogin.Province, sogouLogin.City, sogouLogin.IsMobile);

            if (loginResult == null)
            {
                return string.Empty;
            }

            if (loginResult.State == LogonState.Succeed)
            {
                return loginResult.Html;
            }
            return string.Empty;
        }

        /// <summary>
        /// 验证返回的数据
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        private bool VerificationReturnHtml(string html)
        {
            // Any response shorter than 1024 characters returns false, whether or not it matches
            // one of the three patterns, which only decide the warning that is logged. Only longer
            // responses return true.
            if (html.Length < 1024)
            {
                // The first pattern matches a JSON-like fragment with redirecturl and
                // "redirect":"true"; the second matches a script block that mentions displayVcode.
                Regex regex = new Regex(@"[^{]*redirecturl[^}]*redirect\"":\""true\""[^}]*", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                if (regex.IsMatch(html))
                {
                    MyLog.BiddingBaidu.Print.Warn("登录百度后台失败,需要重新登录: Data:[" + html + "]");
                    //停止当前账户
                    return false;
                }
                regex = new Regex(@"<script[^>]*>[^<]*displayVcode[^<]*</script>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                if (regex.IsMatch(html))
                {
                    MyLog.BiddingBaidu.Print.Warn("使用百度实况需要验证码: Data:[" + html + "]");
                    //停止当前账户
                    return false;
                }
                // The third pattern only matches when the text begins with the div, because it is
                // anchored with ^ and uses no Singleline option.
                regex = new Regex(@"^<div[^>]*>非常抱歉.*?推广实况需要暂停片刻");
                if (regex.IsMatch(html))
                {
                    MyLog.BiddingBaidu.Print.Warn("非常抱歉，推广实况需要暂停片刻: Data:[" + html + "]");
                    //停止当前账户
                    return false;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Always returns null, so callers get no ad position from this method.
        /// </summary>
        public MADPostion GetADPostionMiredorService(string keyword, List<string> ideaurls, List<string> rivalsurls, string region)
        {
            return null;
        }

        /// <summary>
        /// Sends the new price for one keyword and reads back the keyword's resulting price, status
        /// and quality through the ref parameters. The status code chosen for review states depends
        /// on whether the bid is mobile.
        /// </summary>
        public ECompleteStatus UpdateKeywodPrice(long accountid, long keywordid, ref double price, ref int status, ref int qualityscope, bool isMobile)
        {
            try
            {
                SogouAuthHeader authHeader = getAuthHeader(accountid);
                var cpcService = new Services.ServiceCpc(authHeader);
                CpcService.CpcType[] cpctypes = null;
                MyResHeader resHeader = null;
                while (resHeader==null)
                {
                    // The request array is rebuilt on each attempt because UpdateCpc takes it by
                    // ref and may replace it. The Specified flags are set so that the id and price
                    // are included in the request.
                    cpctypes = new CpcService.CpcType[1];
                    cpctypes[0] = new CpcService.CpcType();
                    cpctypes[0].cpcId = keywordid;
                    cpctypes[0].cpcIdSpecified = true;
                    cpctypes[0].price = price;
                    cpctypes[0].priceSpecified = true;
                    resHeader = cpcService.UpdateCpc(ref cpctypes);
                    if (resHeader.failures != null)
                    {
                        foreach (MyFailure fail in resHeader.failures)
                        {
                            MyLog.BiddingSogou.Print.Error("访问搜狗UpdateCpc API 失败:" + fail.code + ":" + fail.ToString());
                        }
                    }
                }
                // A fixed 100 ms pause follows every update, successful or not, which spaces out
                // consecutive price changes.
                Thread.Sleep(100);
                if (resHeader.IsFail || cpctypes == null || cpctypes.Length <= 0)
                {
                    if (resHeader.failures != null && resHeader.failures.Count > 0 && resHeader.failures[0].code == 1020027)
                    {
                        return ECompleteStatus.Keyword_IllegalAccess;
                    }
                    return ECompleteStatus.Keyword_GetPrice;
                }
                price = cpctypes[0].price;
                status = cpctypes[0].status;
                qualityscope = (int)cpctypes[0].cpcQuality;

                // qualifieding counts as OK only for mobile and qualifying only for PC; the other
                // state in each case is reported as paused. Any status other than pause falls to
                // OK.
                switch (status)
                {
                    case (int)CpcStatusType.pause://暂停
                        return ECompleteStatus.Keyword_pause;
                    case (int)CpcStatusType.qualifieding:
                        return isMobile ? ECompleteStatus.OK : ECompleteStatus.Keyword_pause;
                    case (int)CpcStatusType.qualifying:
                        return isMobile ? ECompleteStatus.Keyword_pause : ECompleteStatus.OK;
                    default:
                        return ECompleteStatus.OK;
                }
            }
            catch (Exception ex)
            {
                MyLog.BiddingSogou.Print.Error("修改关键词价格出错", ex);
                return ECompleteStatus.Keyword_GetPrice;
            }
        }

        public MResultOpt GetResultOpt(MADPostion adpostion, long accountid, string serviceid, double historyprice,int keywordstatus, int qualityscope, EMemoryType memorytype)
        {
            return null;
        }

        /// <summary>
        /// Matches a settings entry on the account id as a string and on the Sogou platform. The
        /// header carries that entry's name, password and token. A missing entry is logged and
        /// thrown, and every caller here catches it.
        /// </summary>
        public static SogouAuthHeader getAuthHeader(long accountID)
        {
            ISettingItem setting = ProjectMain.Settings.Find(u => u.AccountID == accountID.ToString() && u.Platform == PlatformType.Sogou);
            if (setting == null)
            {
                MyLog.BiddingSogou.Print.Error("<获取搜狗调价SogouAuthHeader 为空，没有找到相应用户！>");
                throw new Exception("获取搜狗调价SogouAuthHeader 为空，没有找到相应用户！");
            }

            var authHeader = new SogouAuthHeader
            {
                Password = setting.AccountPassword,
                Token = setting.AccessToken,
                Username = setting.AccountName
            };
            return authHeader;
        }

        /// <summary>
        /// Mobile counterpart of GetADPostionWebManager. It uses the mobile preview queue, its own
        /// stop map and lock, decoding with false and the mobile parsers. The platform argument is
        /// not read.
        /// </summary>
        public MADPostion GetADPostionWebManagerMobile(long accountid,long groupid, long keywordid, string keyword, List<string> ideaurls, List<string> rivalsurls, string region, int platform)
        {
            try
            {
                var authHeader = getAuthHeader(accountid);
                // Unlike the desktop path, a non-numeric region is not replaced by a default.
                // Convert.ToInt32 throws, and the method logs the error and returns null.
                var r = RegionBiddingManager.GetRegionByCode(Convert.ToInt32(region));
                if (r == null)
                {
                    throw new Exception("解析推广地区失败，没有对应地域代码[" + region + "]的投放地区！");
                }
                var isguojiayuanshi = false;
                if (!region.EndsWith("000"))
                {
                    var citycode = "";
                    foreach (var item in RegionBiddingManager.CityWebCodeDic[r.ParentName].Keys)
                    {
                        if (r.Text.Contains(item))
                        {
                            citycode = RegionBiddingManager.CityWebCodeDic[r.ParentName][item];
                        }
                    }

                    if (!string.IsNullOrEmpty(citycode))
                    {
                        r.CityCode = citycode;
                        r.WebCode = "0000000000000000000000000000000000";
                        isguojiayuanshi = false;
                    }
                    else
                    {
                        throw new Exception("找不到" + r.Text + "的实况地域编码！");
                    }
                }

                lock (MyServicePath.Lock_Cookies_logon)
                {
                    //登录
                    if (!MyServicePath.IsLogon())
                    {
                        //登录 rightRetry true
                        MyServicePath.GetLogonModel(authHeader.Username, authHeader.Password);
                    }
                }
                lock (GetPreviewMobile.sogoupreviewstoplockmobile)
                {
                    if (!GetPreviewMobile.StopDic.ContainsKey(authHeader.Username))
                    {
                        GetPreviewMobile.StopDic.Add(authHeader.Username, DateTime.Now.AddDays(-1));
                    }
                }
                SogouHtmlResult htmlModel = new SogouHtmlResult();
                // Same limit as the desktop loop: the fifth empty page is followed by a check with
                // tries at 0, which throws.
                int tries = 5;
                while (string.IsNullOrEmpty(htmlModel.Html))
                {
                    if (tries-- <= 0)
                    {
                        throw new Exception("搜狗推广实况未取得页面！");
                    }
                    htmlModel = GetPreviewMobile.GetPreviewHtml(authHeader, keyword, r.WebCode, r.CityCode, GetHtmlLogin, isguojiayuanshi);
                }
                if (!htmlModel.IsAPI)
                {
                    Thread.Sleep(3000);
                }
                else
                {
                    Thread.Sleep(1000);
                }
                if (htmlModel.IsAPI)
                {
                    htmlModel.Html = DecodeSogouHtml.Decode(htmlModel.Html,false);
                }

                //解析HTML
                var searchresult = MyServicePath.GetAdSearchBeanMobile(htmlModel.Html);
                var adpostion = MyServicePath.GetAdPostionMobile(searchresult, ideaurls);
                adpostion.ServiceTaskId = string.Empty;
                adpostion.Keyword = keyword;
                adpostion.FileName = MyHtmlManager.Write(htmlModel.Html);
                return adpostion;
            }
            catch (Exception ex)
            {
                MyLog.BiddingSogou.Print.Error("解析搜索引擎页面失败 GetADPostionSearchEngine 失败", ex);
                return null;
            }
        }
        /// <summary>
        /// Always returns null, so callers get no ad position from this method.
        /// </summary>
        public MADPostion GetADPostionSearchEngineMobile(string keyword, List<string> ideaurls, List<string> rivalsurls)
        {
            return null;
        }
    }
}
