/*
 * Holds one user's id, name, role, role name and role picture as plain state, with no validation
 * or logic of its own.
 */
using Jwsem.MainSDK.V2;
using Microsoft.Win32;
using Pro.Bidding.Enum;
using Pro.Bidding.Model.Common;
using System.Windows.Media.Imaging;

namespace UserProfiles
{
    class UserProfile
    {
        private long userId;

        private string roleName;

        private UserRole role;

        public string UserName { get; set; }

        public long GetUserId()
        {
            return userId;
        }

        public void SetUserId(long value)
        {
            userId = value;
        }



        public string GetRoleName()
        {
            return roleName;
        }

        public void SetRoleName(string value)
        {
            roleName = value;
        }

        public UserRole GetRole()
        {
            return role;
        }

        public void SetRole(UserRole value)
        {
            role = value;
        }


        /// <summary>
        /// The picture is set from outside; this class does not derive it from role or roleName.
        /// </summary>
        public BitmapImage RolePic { get; set; }
    }
}
