// Stand-in for the maker's sign-in window library (Jw.Login.V4): the signed-in user's cached name and the per-user local settings.
using System;
using System.Collections.Generic;

namespace Jw.Login.V4
{
    public class MUserInfo
    {
        public string Mobile { get; set; }
        public string LoginName { get; set; }
        public string LoginPwd { get; set; }
    }

    /// <summary>Settings the sign-in window keeps for each user of this machine.</summary>
    public class MLocalItem
    {
        public string Mobile { get; set; }
        public long OrgId { get; set; }
    }

    public static class Login
    {
        public static MUserInfo LocalUserCache { get; set; }

        public static string Mobile => LocalUserCache?.Mobile;

        public static string Password => LocalUserCache?.LoginPwd;
    }

    public static class Config
    {
        private static readonly Dictionary<string, MLocalItem> Items = new Dictionary<string, MLocalItem>(StringComparer.OrdinalIgnoreCase);

        public static MLocalItem GetUserLocalItem(string mobile)
        {
            if (string.IsNullOrEmpty(mobile)) return null;
            lock (Items) return Items.TryGetValue(mobile, out var item) ? item : null;
        }

        public static void SetUserLocalItem(MLocalItem item)
        {
            if (string.IsNullOrEmpty(item?.Mobile)) return;
            lock (Items) Items[item.Mobile] = item;
        }
    }
}

namespace Jw.Login.V4.Interface
{
    /// <summary>One page of a multi-page dialog.</summary>
    public interface IView<T>
    {
        bool CanBack { get; set; }

        event Action<T, object> MoveNextEvent;

        void SetValue(object data);
    }
}
