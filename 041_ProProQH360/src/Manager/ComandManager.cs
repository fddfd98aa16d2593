using System;
using Pro.API.QH360;
using Pro.API.QH360.Model;
using Pro.Log;
using Pro.Model;
using Pro.Model.Enum;
using Pro.ProjectInterfaces;
using Pro.PromotePlatformQH360;

namespace Pro.ProQH360.Manager
{
    /// <summary>
    /// 360模块的命令：对一个账户（DBKey）及一类数据（DataType）执行
    /// </summary>
    public class ComandManager
    {
        private readonly DBKey mKey;
        private readonly DataType mType;

        public ComandManager(DBKey key, DataType type)
        {
            mKey = key;
            mType = type;
        }

        /// <summary>
        /// 检查账户的令牌是否可用：不可用时用保存的密码重新登录，仍失败且 isPop 为真时弹窗让用户输入密码。
        /// </summary>
        public bool CheckAccessTokenComand(ISettingItem user, bool isPop)
        {
            if (user == null)
            {
                return false;
            }
            try
            {
                QH360AuthHeader header = QH360Logon.GetAuthHeaderByUserID(user.AccountID);
                if (header == null)
                {
                    QH360Logon.SetAccount(user);
                    header = QH360Logon.GetAuthHeaderByUserID(user.AccountID);
                }
                MAccountInfo info = null;
                Result result = new APIAccount(header).getInfo(ref info);
                if (result.Failures == null && info != null)
                {
                    return true;
                }
                if (QH360Logon.LogonAgain(user.AccountID, null))
                {
                    return true;
                }
                return isPop && QH360Logon.AccountPopLoginComand(user);
            }
            catch (Exception ex)
            {
                MyLog.QH360.Print.Error("CheckAccessTokenComand " + mKey + " " + mType, ex);
                return false;
            }
        }
    }
}
