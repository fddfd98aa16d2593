/*
 * Builds the authentication header sent with web service calls from static state shared by the
 * whole process: a fixed token, the current user name and an optional access token. Each call
 * stamps the header with the current time and encrypts the access token with that timestamp.
 */
using System;
using System.Security.Cryptography;

namespace Pro.DeskTopVip
{
    public class GetAuthHeader
    {
        private static string Token = "YOUR_SERVICE_TOKEN";//WebService访问的password

        private static string userName;
        public static string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        private static string accessToken;
        public static string AccessToken
        {
            get { return accessToken; }
            set { accessToken = value; }
        }

        public static Pro.DeskTopVip.WServices.AuthHeader Header()
        {
            Pro.DeskTopVip.WServices.AuthHeader header = new Pro.DeskTopVip.WServices.AuthHeader();
            header.token = Token;
            header.userName = UserName;
            // The timestamp is set first because the access-token encryption below uses it as its
            // second argument.
            header.timestamp = Common.MyTools.GetDatatimeToJavaCalendarTimeInMillis(DateTime.Now);
            if (string.IsNullOrEmpty(AccessToken))
            {
                header.accessToken = Common.MyEncryptor.AdvKeyEncrypt(Common.MyTools.NewGuid(), header.timestamp);
            }
            else 
            {
                header.accessToken = Common.MyEncryptor.AdvKeyEncrypt(AccessToken, header.timestamp);
            }
            return header;
        }
    }
}
