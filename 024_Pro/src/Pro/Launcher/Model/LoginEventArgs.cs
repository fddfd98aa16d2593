/*
 * Event data holding an MUser whose name, mobile number, email and id are plain settable strings
 * with no checks.
 */
using System;

namespace Pro.Launcher.Model
{
    public class LoginEventArgs : System.EventArgs
    {
        public MUser User { get; set; }
    }


    public class MUser
    {
        public string UserName { get; set; }

        public string MobileNum { get; set; }

        public string Email { get; set; }

        public string UserId { get; set; }
    }
    public delegate void LoginEventHandler(object sender, LoginEventArgs args);
}
