/*
 * Keeps search templates in an observable list capped at ten. Before storing, Add fills in a
 * missing UUID, a numbered default name and an empty condition list. GenNoByDate picks that number
 * from the names already present. Lookups and renames identify templates by UUID.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using Pro.BidShenma.BidManager.Enum;
using Pro.Common;

namespace Pro.BidShenma.DBFactory.Model.BidData
{
    public class MSearchTemplates : ObservableCollection<MSearchTemplate>
    {
        /// <summary>
        /// This hides the base Add rather than overriding it, so adds made through a
        /// Collection&lt;T&gt; or interface reference skip these checks. Null templates and any
        /// template past the tenth are dropped silently.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(MSearchTemplate mTemplate)
        {
            if (mTemplate == null)
                return;
            if (this.Count >= 10)
                return;
            var name = $"模版-{GenNoByDate()}";
            if (mTemplate.UUID == null || mTemplate.UUID.Trim() == string.Empty)
                mTemplate.UUID = MyTools.NewGuid();
            if (mTemplate.TemplateName == null || mTemplate.TemplateName.Trim() == string.Empty)
                mTemplate.TemplateName = name;
            if (mTemplate.Conditions == null)
                mTemplate.Conditions = new List<MSearchTemplateCondition>();
            base.Add(mTemplate);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MSearchTemplate GetTemplateByUuid(string uuid)
        {
            foreach (var item in this)
            {
                if (item.UUID == uuid)
                    return item;
            }
            return null;
        }

        /// <summary>
        /// Rejects the name if another template, judged by UUID, already uses it; the comparison is
        /// exact and case-sensitive. The template does not have to belong to this collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool UpdateTemplateName(MSearchTemplate template, string name)
        {
            foreach (var item in this)
            {
                if (item.UUID == template.UUID)
                    continue;
                if (item.TemplateName == name)
                    return false;
            }
            template.TemplateName = name;
            return true;
        }

        /// <summary>
        /// Example: names "模版-3" and "模版-7" give 8. With no numbered names, or only "模版-0", the
        /// result is 1. Text after the prefix that is not an integer counts as 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GenNoByDate()
        {
            int max = 0;
            try
            {
                foreach (var item in this)
                {
                    if (item.TemplateName == null)
                        continue;
                    var index = item.TemplateName.IndexOf("模版-");
                    if (index == -1)
                        continue;
                    var nowStr = item.TemplateName.Substring(index + "模版-".Length, item.TemplateName.Length - (index + "模版-".Length));
                    int number = 0;
                    if (!int.TryParse(nowStr, out number))
                        number = 0;
                    if (number > max)
                        max = number;
                }
                if (max == 0)
                    max = 1;
                else
                    max++;
                return max;
            }
            catch (Exception ex)
            {
                Pro.BidShenma.Common.BidShenmaLog.BidShenma.Print.Error($"AddNewTempalte [Load Configs Error]", ex);
                return 1;
            }
        }
    }
}
