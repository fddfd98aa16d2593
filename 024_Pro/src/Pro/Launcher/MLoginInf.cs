/*
 * Holds the values of one login: name, password, email, mobile number, code and the remember and
 * auto-login choices, which start empty or false. ImageCodeKey and IsFirst are backed by static
 * fields, so every instance reads and writes the same two values. IsCancle and IsFinish are plain
 * public fields kept per instance.
 */
using System.Net.NetworkInformation;
using System.Windows;
using Microsoft.Win32;
using Pro.Common;
using Pro.Launcher.Controls;


namespace Pro.Launcher
{
    class MLoginInf
    {
        private string userName = string.Empty;
        private string password = string.Empty;
        private string email = string.Empty;
        private string mobileNum = string.Empty;
        private string code = string.Empty;
        /// <summary>
        /// Static, so a key set through one instance is seen by all the others for the rest of the
        /// process.
        /// </summary>
        private static string _imageCodeKey = "";
        /// <summary>
        /// Starts true once per process, not per instance. A false set through any instance holds
        /// for every later one.
        /// </summary>
        private static bool _first = true;
        /// <summary>
        /// Public fields rather than properties, set directly by callers.
        /// </summary>
        public bool IsCancle = false;
        public bool IsFinish = false;
        private bool isremberPwd = false;
        private bool isAutoLogin = false;

        /// <summary>
        /// Instance property over static state; writing it here changes it for all instances.
        /// </summary>
        public string ImageCodeKey
        {
            get { return _imageCodeKey; }
            set { _imageCodeKey = value; }
        }

        public bool IsFirst
        {
            get { return _first; }
            set { _first = value; }
        }

        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        public string Email
        {
            get { return email; }
            set { email = value; }
        }
        public string MobileNum
        {
            get { return mobileNum; }
            set { mobileNum = value; }
        }
        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        public bool IsremberPwd
        {
            get { return isremberPwd; }
            set { isremberPwd = value; }
        }
        public bool IsAutoLogin
        {
            get { return isAutoLogin; }
            set { isAutoLogin = value; }
        }
    }

}
