/*
 * A template collection that keeps at most 10 search templates and fills in a missing UUID, name
 * or condition list on Add. It can find a template by UUID and rename one only when no other
 * template already has that name. Default names are "策略A" plus one more than the largest number
 * that follows "策略A" in the existing names.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;



namespace Pro.BidQH360.DBFactory.Model.BidData
{
    /// <summary>
    /// 搜索策略集合
    /// </summary>
    public class MSearchTemplates : ObservableCollection<MSearchTemplate>
    {
        /// <summary>
        /// 自定义添加方法
        /// 上限:10
        /// </summary>
        /// <param name="mTemplate"></param>
        public new void Add(MSearchTemplate mTemplate)
        {
            if (mTemplate == null) return;
            // An eleventh template is dropped silently; since Add hides rather than overrides the
            // base method, the cap and defaults apply only through an MSearchTemplates reference.
            if (this.Count >= 10) return;
            //判断条件新建时的名称
            string TemplateName = "策略A";
            // With existing names "策略A1" and "策略A3", getMax returns 4, giving "策略A4".
            TemplateName += getMax().ToString();

            //为UUID赋默认值,防止有时数据库中存在空的UUID的情况
            if (mTemplate.UUID == null || mTemplate.UUID.Trim() == "")
                mTemplate.UUID = Pro.Common.MyTools.NewGuid();
            //为策略名赋默认值,防止空名称
            if (mTemplate.TemplateName == null || mTemplate.TemplateName.Trim() == "")
                mTemplate.TemplateName = TemplateName;

            //用于以后的初始化
            if (mTemplate.Conditions == null)
                mTemplate.Conditions = new List<MSearchTemplateCondition>();
            base.Add(mTemplate);

        }
        
        /// <summary>
        /// 根据UUID获取此对象
        /// </summary>
        /// <param name="uuid">查询的uuid</param>
        /// <returns>对应的对象实体</returns>
        public MSearchTemplate GetTemplateByUuid(string uuid)
        {
            foreach(MSearchTemplate st in this)
            {
                // Uses ordinal string equality and returns the first match, or null when none
                // matches.
                if (st.UUID == uuid)
                    return st;
            }
            return null;
        }

        /// <summary>
        /// 搜索策略名称查重
        /// </summary>
        /// <param name="template">待更新的策略</param>
        /// <param name="name">新的策略名称</param>
        /// <returns></returns>
        public bool UpdateTemplateName(MSearchTemplate template,string name)
        {
            foreach (MSearchTemplate st in this)
            {
                // The template itself is skipped by UUID, so saving its current name again
                // succeeds.
                if (st.UUID == template.UUID) continue;
                if (st.TemplateName== name)
                    return false;
            }
            // The name changes only when no other template uses it; on false the template is left
            // untouched.
            template.TemplateName = name;
            return true;
        }

        /// <summary>
        /// 获提供默认名称
        /// </summary>
        /// <returns></returns>
        private int getMax()
        {
            int max = 0;
            try
            {
                foreach(MSearchTemplate m in this)
                {
                    if (m.TemplateName == null) continue;
                    // IndexOf finds "策略A" anywhere in the name, so "我的策略A12" gives index 2 and the
                    // suffix "12".
                    int index = m.TemplateName.IndexOf("策略A");
                    if ( index != -1)
                    {
                        string numberTmp = m.TemplateName.Substring(index + "策略A".Length, m.TemplateName.Length - (index + "策略A".Length));
                        int number = 0;
                        //有可能会出现截取的策略名不是数字的情况
                        if (!int.TryParse(numberTmp, out number)) number = 0;
                        if (number>max) max = number;
                    }
                }
                // When no numbered names exist the result is 1; otherwise it is one more than the
                // largest number.
                if (max == 0) max = 1;
                else max++;
                return max;
            }
            catch(Exception ex)
            {
                Common.BidQH360Log.BidQH360.Print.Error("按照要求查询异常", ex);
                return 1;
            }

        }

    }
}
