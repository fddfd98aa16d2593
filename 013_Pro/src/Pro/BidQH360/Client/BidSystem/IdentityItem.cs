using System.Windows.Media.Imaging;
using Jwsem.MainSDK.V2;

namespace Pro.BidQH360.Client.BidSystem
{
    /// <summary>
    /// One switchable identity (role) of the signed-in user, as ChangeIdentity lists it.
    /// </summary>
    internal class IdentityItem
    {
        private long uid;
        private long gid;
        private UserRole role;
        private string screenText;

        /// <summary>身份名称</summary>
        public string UserName { get; set; }

        /// <summary>身份图示</summary>
        public BitmapImage RolePic { get; set; }

        public void SetUid(long value) { uid = value; }

        public long GetUid() { return uid; }

        public void SetGid(long value) { gid = value; }

        public void SetRole(UserRole value) { role = value; }

        public UserRole GetRole() { return role; }

        public void SetScreenText(string value) { screenText = value; }

        public string GetScreenText() { return screenText; }

        /// <summary>排序用的名称（没有名称的身份排在最前）。</summary>
        public string GetUserNameAgUserName() { return UserName ?? string.Empty; }

        /// <summary>切换到这个身份时交给用户服务的组织编号。</summary>
        public long GetIdentityKey() { return gid; }
    }
}
