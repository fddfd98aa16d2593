/*
 * Lists searchable ad columns and preview positions as enums. Each EAdSearchColumns member carries
 * one AttachSearchColumnDataAttribute that pairs four things: a level (campaign, group, keyword,
 * idea or sublink), a value kind, a property name string and a Chinese label. One member therefore
 * holds everything the attribute states about that column. Members are grouped by level in
 * regions. PreviewFlag numbers seven preview positions with fixed values.
 */
using Pro.Common.Attributes;

namespace Pro.ProBaidu.CommonClass
{
    /// <summary>
    /// Members have no explicit values, so each takes its place from 0 in declaration order: PPause
    /// is 0, GPause 5, KPause 10, IPause 18, SPause 29 and SOnlineStatus 41. Adding or moving a
    /// member renumbers every member after it.
    /// </summary>
    public enum EAdSearchColumns
    {
        #region 计划

        /// <summary>
        /// Every level has Pause, Tag and OnlineStatus under the same property strings, so the
        /// first attribute argument, not the string, tells these members apart from one level to
        /// the next.
        /// </summary>
        [AttachSearchColumnDataAttribute(SearchColumnType.Campaign, SearchColumnValueType.ComboBoxTag, "Pause", "计划启用/暂停")]
        PPause,
        [AttachSearchColumnDataAttribute(SearchColumnType.Campaign, SearchColumnValueType.ComboBoxTag, "Tag", "计划编辑状态")]
        PTag,
        /// <summary>
        /// Value kinds split by data. Names, titles, descriptions and URLs use ContainNoFuzzy. The
        /// campaign's Budget and the group and keyword Price use Number. State-like fields use
        /// ComboBoxTag.
        /// </summary>
        [AttachSearchColumnDataAttribute(SearchColumnType.Campaign, SearchColumnValueType.ContainNoFuzzy, "PlanName", "计划名称")]
        PName,
        [AttachSearchColumnDataAttribute(SearchColumnType.Campaign, SearchColumnValueType.Number, "Budget", "计划预算")]
        PBudget,
        [AttachSearchColumnDataAttribute(SearchColumnType.Campaign, SearchColumnValueType.ComboBoxTag, "OnlineStatus", "计划审核状态")]
        POnlineStatus,
         
      #endregion
      
        #region 组

        /// <summary>
        /// The group block has the same five-member shape as the campaign block, with GroupName and
        /// Price in place of PlanName and Budget.
        /// </summary>
        [AttachSearchColumnDataAttribute(SearchColumnType.Group, SearchColumnValueType.ComboBoxTag, "Pause", "组启用/暂停")]
        GPause,
        [AttachSearchColumnDataAttribute(SearchColumnType.Group, SearchColumnValueType.ComboBoxTag, "Tag", "组编辑状态")]
        GTag,
        [AttachSearchColumnDataAttribute(SearchColumnType.Group, SearchColumnValueType.ContainNoFuzzy, "GroupName", "组名称")]
        GName,
        [AttachSearchColumnDataAttribute(SearchColumnType.Group, SearchColumnValueType.Number, "Price", "组出价")]
        GPrice,
        [AttachSearchColumnDataAttribute(SearchColumnType.Group, SearchColumnValueType.ComboBoxTag, "OnlineStatus", "组审核状态")]
        GOnlineStatus,
        #endregion 
       
        #region 关键词
        /// <summary>
        /// Keywords add three fields beyond that shape: Url and MobileUrl as text, and MatchType as
        /// a ComboBoxTag. Here OnlineStatus comes before Price.
        /// </summary>
        [AttachSearchColumnDataAttribute(SearchColumnType.KeyWord, SearchColumnValueType.ComboBoxTag, "Pause", "关键词启用/暂停")]
        KPause,
        [AttachSearchColumnDataAttribute(SearchColumnType.KeyWord, SearchColumnValueType.ComboBoxTag, "Tag", "关键词编辑状态")]
        KTag,
        [AttachSearchColumnDataAttribute(SearchColumnType.KeyWord, SearchColumnValueType.ContainNoFuzzy, "Keyword", "关键词名称")]
        KKeyword,
        [AttachSearchColumnDataAttribute(SearchColumnType.KeyWord, SearchColumnValueType.ComboBoxTag, "OnlineStatus", "关键词审核状态")]
        KOnlineStatus,
        [AttachSearchColumnDataAttribute(SearchColumnType.KeyWord, SearchColumnValueType.Number, "Price", "关键词出价")]
        KPrice,
        [AttachSearchColumnDataAttribute(SearchColumnType.KeyWord, SearchColumnValueType.ContainNoFuzzy, "Url", "关键词访问URL")]
        KUrl,
        [AttachSearchColumnDataAttribute(SearchColumnType.KeyWord, SearchColumnValueType.ContainNoFuzzy, "MobileUrl", "关键词移动访问URL")]
        KMobileUrl,
        /// <summary>
        /// The member is named KMathType, but its attribute carries the property string MatchType.
        /// References to the member must use the first spelling.
        /// </summary>
        [AttachSearchColumnDataAttribute(SearchColumnType.KeyWord, SearchColumnValueType.ComboBoxTag, "MatchType", "关键词匹配方式")]
        KMathType,
        #endregion 

        #region 创意

        /// <summary>
        /// The idea block has eleven members, with separate desktop and mobile pairs of visit and
        /// show URLs. DevicePreference is its only ComboBoxTag besides the status fields.
        /// </summary>
        [AttachSearchColumnDataAttribute(SearchColumnType.Idea, SearchColumnValueType.ComboBoxTag, "Pause", "创意启用/暂停")]
        IPause,
        [AttachSearchColumnDataAttribute(SearchColumnType.Idea, SearchColumnValueType.ComboBoxTag, "Tag", "创意编辑状态")]
        ITag,
        [AttachSearchColumnDataAttribute(SearchColumnType.Idea, SearchColumnValueType.ContainNoFuzzy, "Title", "创意标题")]
        ITitle,
        [AttachSearchColumnDataAttribute(SearchColumnType.Idea, SearchColumnValueType.ContainNoFuzzy, "Description1", "创意描述1")]
        IDescription1,
        [AttachSearchColumnDataAttribute(SearchColumnType.Idea, SearchColumnValueType.ContainNoFuzzy, "Description2", "创意描述2")]
        IDescription2,
        [AttachSearchColumnDataAttribute(SearchColumnType.Idea, SearchColumnValueType.ContainNoFuzzy, "VisitUrl", "创意访问URL")]
        IVisitUrl,
        [AttachSearchColumnDataAttribute(SearchColumnType.Idea, SearchColumnValueType.ContainNoFuzzy, "ShowUrl", "创意显示URL")]
        IShowUrl,
        [AttachSearchColumnDataAttribute(SearchColumnType.Idea, SearchColumnValueType.ContainNoFuzzy, "MobileVisitUrl", "创意移动访问URL")]
        IMobileVisitUrl,
        [AttachSearchColumnDataAttribute(SearchColumnType.Idea, SearchColumnValueType.ContainNoFuzzy, "MobileShowUrl", "创意移动显示URL")]
        IMobileShowUrl,
        [AttachSearchColumnDataAttribute(SearchColumnType.Idea, SearchColumnValueType.ComboBoxTag, "DevicePreference", "投放偏好")]
        IDevicePreference,
        [AttachSearchColumnDataAttribute(SearchColumnType.Idea, SearchColumnValueType.ComboBoxTag, "OnlineStatus", "创意审核状态")]
        IOnlineStatus,
        #endregion 

        #region 子链

        [AttachSearchColumnDataAttribute(SearchColumnType.SubLink, SearchColumnValueType.ComboBoxTag, "Pause", "子链启用/暂停")]
        SPause,
        [AttachSearchColumnDataAttribute(SearchColumnType.SubLink, SearchColumnValueType.ComboBoxTag, "Tag", "子链编辑状态")]
        STag,
        /// <summary>
        /// Sublink text fields come as five numbered names, Description1 to Description5, followed
        /// by five URLs, DescriptionUrl1 to DescriptionUrl5, paired by number.
        /// </summary>
        [AttachSearchColumnDataAttribute(SearchColumnType.SubLink, SearchColumnValueType.ContainNoFuzzy, "Description1", "子链一名称")]
        SDescription1,
        [AttachSearchColumnDataAttribute(SearchColumnType.SubLink, SearchColumnValueType.ContainNoFuzzy, "Description2", "子链二名称")]
        SDescription2,
        [AttachSearchColumnDataAttribute(SearchColumnType.SubLink, SearchColumnValueType.ContainNoFuzzy, "Description3", "子链三名称")]
        SDescription3,
        [AttachSearchColumnDataAttribute(SearchColumnType.SubLink, SearchColumnValueType.ContainNoFuzzy, "Description4", "子链四名称")]
        SDescription4,
        [AttachSearchColumnDataAttribute(SearchColumnType.SubLink, SearchColumnValueType.ContainNoFuzzy, "Description5", "子链五名称")]
        SDescription5,
        [AttachSearchColumnDataAttribute(SearchColumnType.SubLink, SearchColumnValueType.ContainNoFuzzy, "DescriptionUrl1", "子链一URL")]
        SDescriptionUrl1,
        [AttachSearchColumnDataAttribute(SearchColumnType.SubLink, SearchColumnValueType.ContainNoFuzzy, "DescriptionUrl2", "子链二URL")]
        SDescriptionUrl2,
        [AttachSearchColumnDataAttribute(SearchColumnType.SubLink, SearchColumnValueType.ContainNoFuzzy, "DescriptionUrl3", "子链三URL")]
        SDescriptionUrl3,
        [AttachSearchColumnDataAttribute(SearchColumnType.SubLink, SearchColumnValueType.ContainNoFuzzy, "DescriptionUrl4", "子链四URL")]
        SDescriptionUrl4,
        [AttachSearchColumnDataAttribute(SearchColumnType.SubLink, SearchColumnValueType.ContainNoFuzzy, "DescriptionUrl5", "子链五URL")]
        SDescriptionUrl5,
        /// <summary>
        /// SublinkDevice is a ComboBoxTag like the idea level's DevicePreference, but under its own
        /// property string.
        /// </summary>
        [AttachSearchColumnDataAttribute(SearchColumnType.SubLink, SearchColumnValueType.ComboBoxTag, "SublinkDevice", "投放设备")]
        SSublinkDevice,
        [AttachSearchColumnDataAttribute(SearchColumnType.SubLink, SearchColumnValueType.ComboBoxTag, "OnlineStatus", "子链审核状态")]
        SOnlineStatus,
        #endregion 
    }

    /// <summary>
    /// Unlike EAdSearchColumns, every member has an explicit value from 0 to 6, so reordering the
    /// declarations leaves the numbers unchanged.
    /// </summary>
    public enum PreviewFlag
    {
        /// <summary>
        /// 左侧列表
        /// </summary>
        Left = 0,

        /// <summary>
        /// 右侧列表
        /// </summary>
        Right = 1,

        /// <summary>
        /// The five members after Right have no summary text. Their values continue the run from 0
        /// without gaps.
        /// </summary>
        LeftLink = 2,

        Mobile = 3,

        Extension = 4,

        ExtensionLink = 5,

        MobileExtension = 6
    }
}
