/*
 * Holds keyword-to-tab associations for a backup. Each entry pairs a keyword id with a wrapper
 * around a list of tab name and color pairs. The wrapper can be built from a list or from a JSON
 * string. Its TabModelJson property serializes or parses that list on every access, so Tabs is the
 * only stored state. Single tab entries convert to and from the tab model types of the bid data
 * layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pro.BidQH360.AccountManager.Backup
{
    /// <summary>
    /// 备份产品线页签
    /// </summary>
    public class NewTabsBackupItem
    {
        public NewTabsBackupItem()
        {
            this.KwdTabRelations = new List<NewTabsBackupType>();
        }

        /// <summary>
        /// The temporary empty list is replaced at once, so the instance keeps the caller's list
        /// reference, which may be null.
        /// </summary>
        public NewTabsBackupItem(List<NewTabsBackupType> newtypes)
        {
            this.KwdTabRelations = new List<NewTabsBackupType>();
            KwdTabRelations = newtypes;
        }
        /// <summary>
        /// 关联的关键词的页签备份信息
        /// </summary>
        public List<NewTabsBackupType> KwdTabRelations { get; set; }

        /// <summary>
        /// True when there is no list or the list is empty; a list holding one relation gives
        /// false.
        /// </summary>
        public bool IsNull { get => KwdTabRelations == null || KwdTabRelations.Count <= 0; }
    }

    /// <summary>
    /// 页签备份类型
    /// </summary>
    public class NewTabsBackupType
    {
        public NewTabsBackupType(long keywordid, MKTabBackupModelIVar tabmodelvar)
        {
            KeywordID = keywordid;
            this.MKTabBackupModelIVar = tabmodelvar;
        }

        /// <summary>
        /// 关键词id
        /// </summary>
        public long KeywordID { get; set; }
        /// <summary>
        /// 页签详情（提供json序列化，方便版本）
        /// </summary>
        public MKTabBackupModelIVar MKTabBackupModelIVar { get; set; }
    }

    /// <summary>
    /// 页签配置导出类
    /// </summary>
    public class MKTabBackupModelIVar
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public MKTabBackupModelIVar()
        {
            Tabs = new List<MKTabBackupModel>();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="tabs">页签集合，该页签集合包含关键词的其他页签</param>
        public MKTabBackupModelIVar(System.Collections.Generic.List<MKTabBackupModel> tabs)
        {
            // The given list replaces the empty one just created, so passing null leaves Tabs
            // null.
            Tabs=new List<MKTabBackupModel>();
            Tabs = tabs;
        }
        /// <summary>
        /// 构造函数，提供总的序列化
        /// </summary>
        /// <param name="tabjson">页签的json串</param>
        public MKTabBackupModelIVar(string tabjson)
        {
            Tabs = new List<MKTabBackupModel>();
            // Assigning through the property setter parses the JSON into Tabs, replacing the empty
            // list created on the line above.
            TabModelJson = tabjson;
        }

        /// <summary>
        /// 关联的页签json数据
        /// </summary>
        public string TabModelJson
        {
            get
            {
                // Built fresh from Tabs on every read, so later changes to Tabs show up in the
                // next read.
                return Pro.Common.MyJson.SerializeObject(Tabs);;
            }
            set
            {
                // Replaces Tabs wholesale with the parsed list instead of merging into the
                // existing one.
                this.Tabs = Pro.Common.MyJson.Deserialize<List<MKTabBackupModel>>(value);
            }
        }

        /// <summary>
        /// 页签信息集合
        /// </summary>
        public List<MKTabBackupModel> Tabs { get; set; }
    }

    /// <summary>
    /// 页签配置导出类
    /// </summary>
    public class MKTabBackupModel
    {
        /// <summary>
        /// 页签名称
        /// </summary>
        public string TabName { get; set; }
        /// <summary>
        /// 页签颜色
        /// </summary>
        public string TabColor { get; set; }
        /// <summary>
        /// 转化一下MTabs
        /// </summary>
        /// <returns></returns>
        public Pro.BidQH360.Model.BidData.MKTabBackupDetail ConvertToMTab()
        {
            return new Pro.BidQH360.Model.BidData.MKTabBackupDetail()
            {
                TabName = TabName,
                TabColor = TabColor
            };
        }

        public void ConvertToMKTab(Pro.BidQH360.Model.BidData.MTabs mtab)
        {
            // A null source leaves the current name and color unchanged.
            if (mtab == null) return;
            this.TabName = mtab.TabName;
            this.TabColor = mtab.TabColor;
        }
    }
}
