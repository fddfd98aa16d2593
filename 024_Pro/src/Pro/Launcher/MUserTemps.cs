/*
 * Holds the remembered login users as an observable collection alongside a list of their names,
 * lowercased and trimmed, so lookups and duplicate checks ignore case and surrounding spaces. That
 * name list is only kept in step by the Add and Remove methods declared here. Items added or
 * removed through base collection members bypass it.
 */
using Pro.Common;
using Pro.Common.FileHelper;
using Pro.Common.Log;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Pro.Launcher
{
    public class MUserTemps : ObservableCollection<MUserTemp>
    {
        #region 参数

        /// <summary>
        /// 内存用户名列表
        /// </summary>
        private List<string> usernameList = new List<string>();


        #endregion

        #region 增删

        /// <summary>
        /// Skips null entries and users whose name is already listed; each non-null item's un must
        /// itself be non-null.
        /// </summary>
        public void Add(MUserTemp[] models)
        {
            if (models == null)
                return;

            foreach (MUserTemp item in models)
            {
                if (item == null) { continue; }

                if (!usernameList.Contains(item.un.ToLower()))
                {
                    //存储用户
                    base.Add(item);
                    usernameList.Add(item.un.ToLower().Trim());   //将登录信息添加到内存中
                }
            }
        }

        /// <summary>
        /// Goes through Contains, which trims and lowercases, so "Bob " and "bob" count as one
        /// user.
        /// </summary>
        public void Add(MUserTemp mUser)
        {
            if (mUser == null)
                return;

            //检查是否保存用户信息
            if (!Contains(mUser.un))
            {
                //存储用户
                base.Add(mUser);
                usernameList.Add(mUser.un.ToLower().Trim());
            }
        }

        /// <summary>
        /// 判断用户是否存在
        /// </summary>
        /// <param name="un"></param>
        /// <returns></returns>
        public bool Contains(string un)
        {
            // un must not be null; it is lowercased and trimmed before the lookup.
            return usernameList.Contains(un.ToLower().Trim());
        }

        /// <summary>
        /// Checks the name list first and only scans the items when the name is known, comparing
        /// names in the same normalized way.
        /// </summary>
        private MUserTemp GetUserByName(string userName)
        {
            if (Contains(userName))
            {
                foreach (MUserTemp item in this)
                {
                    if (item.un != null && item.un.ToLower().Trim() == userName.ToLower().Trim())
                        return item;
                }
            }

            return null;
        }

        /// <summary>
        /// The scan counts positions, so index ends at the first matching item. Nothing is removed
        /// when no name matches. On a match both the item and its name are removed.
        /// </summary>
        public void Remove(string userName)
        {
            //找到该租户数据
            int index = -1;
            bool sucess = false;
            foreach (MUserTemp item in this)
            {
                index = index + 1;
                if (item.un != null && item.un.ToLower().Trim() == userName.ToLower().Trim())
                {
                    sucess = true;
                    break;
                }
            }

            if (sucess)
            {
                RemoveAt(index);
                usernameList.Remove(userName.ToLower().Trim());
            }

        }
        #endregion
    }
}
