/*
 * Holds one identity the user can switch to: a display name, user id, group id, status text, role
 * and role picture, all set and read with no checks. ChangeIdentity fills one per cached user,
 * sorts them by role and keeps each on its button, then reads the group id back when that button
 * is clicked.
 */
using Jwsem.MainSDK.V2;
using System.Runtime.CompilerServices;
using System.Windows.Media.Imaging;

namespace IdentitySwitchModels
{
    internal class IdentityItem
    {
        /// <summary>
        /// 身份名称
        /// </summary>
        public string UserName { get; set; }

        private long uid;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public long GetUid()
        {
            return uid;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetUid(long value)
        {
            uid = value;
        }

        /// <summary>
        /// The group id, not the user id, is the value SwitchUser sends to change identity.
        /// </summary>
        private long groupId;
        /// <summary>
        /// 身份编码
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public long GetGroupId()
        {
            return groupId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetGroupId(long value)
        {
            groupId = value;
        }

        private string statusText;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetStatusText()
        {
            return statusText;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetStatusText(string value)
        {
            statusText = value;
        }

        /// <summary>
        /// The role decides the name and picture the item gets, and its place when the list is
        /// sorted.
        /// </summary>
        private UserRole role;
        /// <summary>
        /// 身份类型
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UserRole GetRole()
        {
            return role;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRole(UserRole value)
        {
            role = value;
        }

        /// <summary>
        /// 身份图示
        /// </summary>
        public BitmapImage RolePic { get; set; }
    }
}
