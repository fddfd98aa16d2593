using System;
using ResutData = Pro.BidSogou.ServicesDeploy.ResutData;
using RequestHeader = Pro.BidSogou.ServicesDeploy.RequestHeader;
using System.Collections.Generic;
using System.Text;
using Pro.Common;
using Pro.ServicesAPI.Common;

namespace Pro.ServicesAPI.ServicesDeploy
{
    /// <summary>
    /// Client of the deploy service, which hands out the platforms' access tokens of the user's ad
    /// accounts.
    /// </summary>
    public class Apis
    {
        private static string s_strReqDmain = "http://api.bidplatform.example/deploy/";
        private readonly RequestBase mRequest = new RequestBase();

        /// <summary>
        /// A header for one request: the user's session token, and the same token encrypted with
        /// this request's timestamp as the access token.
        /// </summary>
        public RequestHeader Header()
        {
            RequestHeader header = new RequestHeader();
            header.Token = APIConfig.Token;
            header.Timestamp = MyTools.GetDatatimeToJavaCalendarTimeInMillis(DateTime.Now);
            header.AccessToken = MyEncryptor.Deploy.AdvKeyEncrypt(APIConfig.Token ?? string.Empty, header.Timestamp);
            return header;
        }

        /// <summary>
        /// The access tokens of the platform accounts asked for; the body is a list of ResToken,
        /// or null when the answer has none.
        /// </summary>
        public ResutData GetTokens(ReqTokens content)
        {
            var answer = mRequest.HttpWebRequest(RequestMethod.POST, s_strReqDmain + "tokens", Header(), content, 20000, Encoding.UTF8, null);
            ResutData resutData = new ResutData();
            resutData.Header = answer.Header;
            if (!string.IsNullOrEmpty(answer.Body))
                resutData.Body = MyJson.Deserialize<List<ResToken>>(answer.Body);
            return resutData;
        }
    }

    /// <summary>
    /// The platform account ids whose access tokens are asked for.
    /// </summary>
    [Serializable]
    public class ReqTokens
    {
        public List<long> accids { get; set; }
    }

    /// <summary>
    /// One access token: the platform account id (aid) and its token (at).
    /// </summary>
    [Serializable]
    public class ResToken
    {
        public long aid { get; set; }

        public string at { get; set; }
    }
}
