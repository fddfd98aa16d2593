using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Pro.Common;
using Pro.Common.FileHelper;

namespace Pro.DeskTopVip
{
    /// <summary>
    /// A user who signed in on this machine: the name (U), the password when the user asked to keep
    /// it (P, else empty) and whether the password is kept (R). The newest comes first.
    /// </summary>
    public class LoginUserInfo
    {
        public string U { get; set; }

        public string P { get; set; }

        public bool R { get; set; }
    }

    /// <summary>
    /// The users of the sign-in window, kept encrypted in UserData.ini under the product's folder
    /// of the user's local application data.
    /// </summary>
    public static class MyUserManager
    {
        private static ObservableCollection<LoginUserInfo> userList;

        /// <summary>
        /// The folder of UserData.ini.
        /// </summary>
        public static string Folder { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ProSystemConfig.GetTypeFolder());

        /// <summary>
        /// The remembered users, read once from the file.
        /// </summary>
        public static ObservableCollection<LoginUserInfo> UserList
        {
            get
            {
                if (userList == null)
                    userList = new ObservableCollection<LoginUserInfo>(Read());
                return userList;
            }
        }

        /// <summary>
        /// Keeps the user at the head of the list; the password only when remember is set.
        /// </summary>
        public static void SaveUser(string userName, string password, bool remember)
        {
            List<LoginUserInfo> users = Read();
            users.RemoveAll(u => string.Equals(u.U, userName, StringComparison.OrdinalIgnoreCase));
            LoginUserInfo user = new LoginUserInfo { U = userName, P = remember ? password : string.Empty, R = remember };
            users.Insert(0, user);
            Write(users);

            LoginUserInfo old = UserList.FirstOrDefault(u => string.Equals(u.U, userName, StringComparison.OrdinalIgnoreCase));
            if (old != null)
                UserList.Remove(old);
            UserList.Insert(0, user);
        }

        /// <summary>
        /// Forgets the user in the file (the caller takes it out of UserList).
        /// </summary>
        public static void DeleteUser(string userName)
        {
            List<LoginUserInfo> users = Read();
            users.RemoveAll(u => string.Equals(u.U, userName, StringComparison.OrdinalIgnoreCase));
            Write(users);
        }

        private static string FilePath
        {
            get { return Path.Combine(Folder, "UserData.ini"); }
        }

        private static List<LoginUserInfo> Read()
        {
            try
            {
                if (!File.Exists(FilePath))
                    return new List<LoginUserInfo>();
                string text = new IniFileHelper(FilePath).ReadString("user", "list", string.Empty);
                if (string.IsNullOrEmpty(text))
                    return new List<LoginUserInfo>();
                return MyJson.Deserialize<List<LoginUserInfo>>(MyEncryptor.Local.MyDecryption(text)) ?? new List<LoginUserInfo>();
            }
            catch (Exception ex)
            {
                Pro.Log.MyLog.DeskTop.Print.Error("读取登录用户失败", ex);
                return new List<LoginUserInfo>();
            }
        }

        private static void Write(List<LoginUserInfo> users)
        {
            Directory.CreateDirectory(Folder);
            new IniFileHelper(FilePath).WriteString("user", "list", MyEncryptor.Local.MyEncryption(MyJson.SerializeObject(users)));
        }
    }
}
