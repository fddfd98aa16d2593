using System;
using Pro.DeskTopVip;
using Pro.DeskTopVip.WServices;
using Xunit;

namespace Pro.Tests.Shell
{
    /// <summary>
    /// The sign-in of the shell (SystemLogin → ServiceManage) against the maker's sign-in service
    /// (its stand-in).
    /// </summary>
    [Collection("AccountDatabase")]
    public class SignInTests
    {
        /// <summary>
        /// Registers a new user and signs it in; the user's mail.
        /// </summary>
        internal static string SignInNewUser()
        {
            string mail = Guid.NewGuid().ToString("N") + "@example.com";
            Assert.Equal(MyResultHeader.ErrorCode.Success, ServiceManage.Register(mail, "139" + Environment.TickCount % 100000000, "secret1", string.Empty, string.Empty).Code);
            Assert.Equal(MyResultHeader.ErrorCode.Success, ServiceManage.Logon(mail, "secret1", string.Empty).Code);
            return mail;
        }

        [Fact]
        public void AKnownUserIsSignedIn()
        {
            string mail = SignInNewUser();

            Assert.Equal(mail, GetAuthHeader.UserName);
            Assert.False(string.IsNullOrEmpty(GetAuthHeader.AccessToken));
            UserInfo info;
            Assert.Equal(MyResultHeader.ErrorCode.Success, ServiceManage.GetUserInfo(out info).Code);
            Assert.Equal(mail, info.mail);
        }

        [Fact]
        public void AWrongPasswordAnUnknownUserOrAnEmptyNameIsRefused()
        {
            string mail = Guid.NewGuid().ToString("N") + "@example.com";
            Assert.Equal(MyResultHeader.ErrorCode.Success, ServiceManage.Register(mail, string.Empty, "secret1", string.Empty, string.Empty).Code);

            Assert.Equal(MyResultHeader.ErrorCode.SysUserLogonError, ServiceManage.Logon(mail, "secret2", string.Empty).Code);
            Assert.Equal(MyResultHeader.ErrorCode.SysUserLogonError, ServiceManage.Logon("nobody" + mail, "secret1", string.Empty).Code);
            Assert.Equal(MyResultHeader.ErrorCode.SysUserLogonError, ServiceManage.Logon(string.Empty, "secret1", string.Empty).Code);
            Assert.NotEqual(mail, GetAuthHeader.UserName);
        }

        [Fact]
        public void TheLicenceCheckRefusesASignedInUser()
        {
            SignInNewUser();
            Pro.Tests.Sogou.WpfTypesOnLinux.Install();
            SogouLicenceIsRefused();
        }

        /// <summary>
        /// A module's own licence check: it asks the maker's permission service and keeps only the rights granted.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void SogouLicenceIsRefused()
        {
            Assert.False(Pro.BidSogou.Common.AppGlobal.UpdateUserRight());
            Assert.Null(Pro.BidSogou.Common.AppGlobal.UserProductPermission);
            Assert.True(Pro.BidSogou.Common.AppGlobal.IsExpried);
        }
    }
}
