/*
 * Static holder for a command that deletes a saved login user. The static constructor wraps
 * DeleteLoginUserExecute in an ExcuteCommand, and the public property exposes it and lets it be
 * replaced. Running the command deletes the user through MyUserManager, then drops the matching
 * entry from the in-memory UserList.
 */
using System.Runtime.CompilerServices;
using Pro.Common;

namespace Pro.DeskTopVip.Command
{
    public static class MiredorCommands
    {
        #region _DeleteLoginUserComand删除登录用户
        private static Pro.Model.General.ExcuteCommand _DeleteLoginUserComand;
        /// <summary>
        /// 删除用户的命令
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static MiredorCommands()
        {
            _DeleteLoginUserComand = new Pro.Model.General.ExcuteCommand(DeleteLoginUserExecute);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DeleteLoginUserExecute(object param)
        {
            LoginUserInfo currentUser = null;
            // param is converted with ToString, so a null param throws here before any deletion
            // happens.
            MyUserManager.DeleteUser(param.ToString());
            // The match is found first and removed only after the loop, because removing from a
            // List during foreach would throw.
            foreach (var item in MyUserManager.UserList)
            {
                // Comparison is by the U field against param's string form; only the first match
                // is taken.
                if (item.U == param.ToString())
                {
                    currentUser = item;
                    break;
                }
            }

            if (currentUser != null)
            {
                // Removal runs only when a match exists; if none is found, UserList stays as it
                // is.
                MyUserManager.UserList.Remove(currentUser);
            }
        }

        /// <summary>
        /// 删除登录用户
        /// </summary>
        public static Pro.Model.General.ExcuteCommand DeleteLoginUserComand { 
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return MiredorCommands._DeleteLoginUserComand; }
            // Replacing the command here affects every binding that reads the property afterwards.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { MiredorCommands._DeleteLoginUserComand = value; }
        }       

        #endregion

    }
}
