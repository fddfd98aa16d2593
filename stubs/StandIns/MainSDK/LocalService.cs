// Stand-in for the maker's sign-in/user/file service itself: the state the service would keep, held in this process.
// Users exist only once registered (Jw.SDK.Xiaolu.V4.Logon.Register); no licence, permission or purchase is ever granted.
using System;
using System.Collections.Generic;
using System.Linq;
using Jw.Common;

namespace Jwsem.MainSDK
{
    internal sealed class LocalUser
    {
        public long Id;
        public string Name;
        public string Password;
        public string Mobile;
        public string Token;
    }

    internal sealed class LocalAccount
    {
        public long InnerId;
        public long Aid;
        public string Name;
        public string LoginName;
        public string Password;
        public string Token;
        public EPlatform Plat;
        public EProduct Proid;
        public long ParId;
        public string ParName;
        public long OwnerId;
        public DateTime Added;
        public bool Deleted;
    }

    internal sealed class LocalFile
    {
        public string Fid;
        public string Desc;
        public string FileName;
        public int Type;
        public byte[] Content;
        public long OwnerId;
        public DateTime Created;
        public DateTime Updated;
    }

    internal static class LocalService
    {
        private static readonly object Gate = new object();
        private static readonly List<LocalUser> Users = new List<LocalUser>();
        private static readonly List<LocalAccount> Accounts = new List<LocalAccount>();
        private static readonly List<LocalFile> Files = new List<LocalFile>();
        private static long _nextId = 1000;

        public static LocalUser Current { get; private set; }

        public static long NextId() { lock (Gate) return ++_nextId; }

        public static LocalUser Register(string name, string password, string mobile)
        {
            lock (Gate)
            {
                if (string.IsNullOrEmpty(name) || Users.Any(u => u.Name == name)) return null;
                var user = new LocalUser { Id = ++_nextId, Name = name, Password = password ?? "", Mobile = mobile ?? name };
                Users.Add(user);
                return user;
            }
        }

        public static LocalUser SignIn(string name, string password)
        {
            lock (Gate)
            {
                var user = string.IsNullOrEmpty(name) ? null : Users.FirstOrDefault(u => u.Name == name || u.Mobile == name);
                if (user == null || user.Password != (password ?? "")) return null;
                user.Token = Guid.NewGuid().ToString("N");
                Current = user;
                return user;
            }
        }

        /// <summary>Takes a token this service handed out; any other token leaves nobody signed in.</summary>
        public static void UseToken(string token)
        {
            lock (Gate) Current = string.IsNullOrEmpty(token) ? null : Users.FirstOrDefault(u => u.Token == token);
        }

        public static bool Exists(string name)
        {
            lock (Gate) return Users.Any(u => u.Name == name || u.Mobile == name);
        }

        public static bool ChangePassword(long userId, string oldPassword, string newPassword)
        {
            lock (Gate)
            {
                var user = Users.FirstOrDefault(u => u.Id == userId);
                if (user == null || user.Password != (oldPassword ?? "")) return false;
                user.Password = newPassword ?? "";
                return true;
            }
        }

        public static List<LocalAccount> AccountsOf(Func<LocalAccount, bool> filter)
        {
            lock (Gate)
                return Current == null ? new List<LocalAccount>()
                    : Accounts.Where(a => a.OwnerId == Current.Id && !a.Deleted && filter(a)).ToList();
        }

        public static LocalAccount SaveAccount(long aid, string name, string loginName, string password, string token, EPlatform plat, EProduct proid, long parId = 0, string parName = null)
        {
            lock (Gate)
            {
                if (Current == null) return null;
                var acc = Accounts.FirstOrDefault(a => a.OwnerId == Current.Id && !a.Deleted && a.Aid == aid && a.Plat == plat);
                if (acc == null)
                {
                    acc = new LocalAccount { InnerId = ++_nextId, Aid = aid, OwnerId = Current.Id, Added = DateTime.Now, Plat = plat };
                    Accounts.Add(acc);
                }
                acc.Name = name ?? acc.Name;
                acc.LoginName = loginName ?? acc.LoginName;
                acc.Password = password ?? acc.Password;
                acc.Token = token ?? acc.Token;
                acc.Proid = proid;
                acc.ParId = parId != 0 ? parId : acc.ParId;
                acc.ParName = parName ?? acc.ParName;
                return acc;
            }
        }

        public static int DeleteAccounts(Func<LocalAccount, bool> filter)
        {
            lock (Gate)
            {
                var gone = Current == null ? new List<LocalAccount>()
                    : Accounts.Where(a => a.OwnerId == Current.Id && !a.Deleted && filter(a)).ToList();
                gone.ForEach(a => a.Deleted = true);
                return gone.Count;
            }
        }

        public static LocalFile PutFile(string fid, string desc, string fileName, int type, byte[] content)
        {
            lock (Gate)
            {
                if (Current == null) return null;
                var f = Files.FirstOrDefault(x => x.OwnerId == Current.Id && x.Fid == fid);
                if (f == null)
                {
                    f = new LocalFile { Fid = string.IsNullOrEmpty(fid) ? Guid.NewGuid().ToString() : fid, OwnerId = Current.Id, Created = DateTime.Now };
                    Files.Add(f);
                }
                f.Desc = desc;
                f.FileName = fileName;
                f.Type = type;
                f.Content = content;
                f.Updated = DateTime.Now;
                return f;
            }
        }

        public static List<LocalFile> FilesOf(Func<LocalFile, bool> filter)
        {
            lock (Gate)
                return Current == null ? new List<LocalFile>() : Files.Where(f => f.OwnerId == Current.Id && filter(f)).ToList();
        }

        public static int DeleteFiles(Func<LocalFile, bool> filter)
        {
            lock (Gate)
                return Current == null ? 0 : Files.RemoveAll(f => f.OwnerId == Current.Id && filter(f));
        }
    }
}
