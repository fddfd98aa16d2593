using System.Collections.Generic;
using Pro.Model.Enum;
using Pro.ProjectInterfaces;

namespace Pro.Bll
{
    /// <summary>
    /// 百度账户的全局设置：账户树的排序方式（选项对话框设置），
    /// 以及已登录的百度账户（BaiduLogon.SetAccount 登记，按百度用户 ID 各一个）
    /// </summary>
    public static class BaiduGlobal
    {
        public static SortType SortType;

        public static List<ISettingItem> CurrentUserList = new List<ISettingItem>();
    }
}
