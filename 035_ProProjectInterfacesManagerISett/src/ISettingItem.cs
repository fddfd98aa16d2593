using System;
using System.Collections.Generic;
using Pro.RoutedProtocol;

namespace Pro.ProjectInterfaces
{
    /// <summary>
    /// One ad-platform account of the signed-in user, as the shell hands it to every project.
    /// AccountID is the platform's id of the account, CustomerId the service's id of the record.
    /// </summary>
    public class ISettingItem
    {
        public string AccountID { get; set; }
        public string AccountName { get; set; }
        public string AccountUuid { get; set; }
        public string CustomerId { get; set; }
        public string AccessToken { get; set; }
        public string AccountPassword { get; set; }
        public string LoginName { get; set; }
        public string AgentName { get; set; }
        public string AgentPassword { get; set; }
        public string SessionToken { get; set; }
        public PlatformType Platform { get; set; }
        public StateType State { get; set; }
        public DataStatus Datastatus { get; set; }
        public UserLogonStatus Logonstatus { get; set; }
        /// <summary>
        /// True for an account of the user's own list (not one only a project keeps).
        /// </summary>
        public bool IsCommon { get; set; } = true;
        /// <summary>
        /// When a project last worked on the account.
        /// </summary>
        public DateTime OperateTime { get; set; }
    }

    /// <summary>
    /// A change of the user's accounts: the ones added, removed and updated, and the user's
    /// permissions.
    /// </summary>
    public class ISettings
    {
        public List<ISettingItem> AddItem { get; set; } = new List<ISettingItem>();
        public List<ISettingItem> RemoveItem { get; set; } = new List<ISettingItem>();
        public List<ISettingItem> UpdateItems { get; set; } = new List<ISettingItem>();
        public List<IPermissionItem> Permissions { get; set; } = new List<IPermissionItem>();

        /// <summary>
        /// Removes (by AccountID), replaces and adds this change's accounts in list; an account
        /// already there is not added twice.
        /// </summary>
        public void ApplyTo(List<ISettingItem> list)
        {
            if (RemoveItem != null)
                foreach (ISettingItem item in RemoveItem)
                    list.RemoveAll(s => s.AccountID == item.AccountID);
            if (UpdateItems != null)
                foreach (ISettingItem item in UpdateItems)
                {
                    int i = list.FindIndex(s => s.AccountID == item.AccountID);
                    if (i >= 0)
                        list[i] = item;
                }
            if (AddItem != null)
                foreach (ISettingItem item in AddItem)
                    if (!list.Exists(s => s.AccountID == item.AccountID))
                        list.Add(item);
        }
    }

    /// <summary>
    /// One permission of the user: the project type, the class it opens and its value.
    /// </summary>
    public class IPermissionItem
    {
        public ProjectType Type { get; set; }
        public string ClassName { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// The state of an account at the service.
    /// </summary>
    public enum StateType
    {
        Default, Action, Off, Close, Release, Initializing, Administrator, LoginFail, Uncertified, Hide,
        Null = Default
    }

    /// <summary>
    /// How far an account's data has been fetched.
    /// </summary>
    public enum DataStatus
    {
        New, C, L_Meta, L_Data, HaveData, UpdateBonus
    }

    public enum UserLogonStatus
    {
        None, Logining, Logined
    }
}
