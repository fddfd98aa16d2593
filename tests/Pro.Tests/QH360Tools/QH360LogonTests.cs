using System;
using Jwsem.qh360api.InMemory;
using Pro.API.QH360;
using Pro.Model;
using Pro.Model.Enum;
using Pro.ProjectInterfaces;
using Pro.PromotePlatformQH360;
using Pro.ProQH360.Manager;
using Xunit;

namespace Pro.Tests.QH360Tools
{
    [Collection("QH360")]
    public class QH360LogonTests
    {
        internal static long AddAccount(string password)
        {
            long id = 600000000L + new Random().Next(1, 99999999);
            QH360Platform.AddAccount(new PlatformAccount { Id = id, UserName = "tool" + id, Password = password, Balance = 10 });
            return id;
        }

        [Fact]
        public void TheRightPasswordGetsATokenAndAWrongOneIsRefused()
        {
            long id = AddAccount("secret");

            Assert.Equal(LogonModel.EState.NotCache, QH360Logon.Logon("tool" + id, "guess", true).State);
            Assert.Null(QH360Logon.GetAuthHeaderByName("tool" + id));

            Assert.Equal(LogonModel.EState.Succee, QH360Logon.Logon("tool" + id, "secret", true).State);
            QH360AuthHeader header = QH360Logon.GetAuthHeaderByUserID(id.ToString());
            Assert.Equal(id, QH360Platform.Authenticate(header.accessToken).Id);
            Assert.Equal(header.accessToken, QH360Logon.GetAuthHeaderByName("tool" + id).accessToken);
        }

        [Fact]
        public void ATokenThePlatformDroppedIsRenewedWithTheSavedPassword()
        {
            long id = AddAccount("secret");
            ISettingItem user = new ISettingItem { AccountID = id.ToString(), AccountName = "tool" + id, AccountPassword = "secret", AccessToken = "stale" };
            ComandManager manager = new ComandManager(new DBKey { Type = DBType.ProReportCenterQH360, Key = user.AccountID }, DataType.Report);

            Assert.True(manager.CheckAccessTokenComand(user, false));
            Assert.Equal(id, QH360Platform.Authenticate(QH360Logon.GetAuthHeaderByUserID(user.AccountID).accessToken).Id);

            QH360Platform.AddAccount(new PlatformAccount { Id = id, UserName = "tool" + id, Password = "changed" });
            QH360Platform.RevokeTokens();
            Assert.False(manager.CheckAccessTokenComand(user, false));
        }
    }
}
