/*
 * Lists the searchable fields of plans, groups, keywords, ideas, sublinks, phones and images. Each
 * member carries an AttachSearchColumnData attribute with four parts: the MEditorDBTable the field
 * belongs to, its search value type (Enum, String or Double), the column name in that table, and a
 * Chinese display label. Members are grouped by table in that order. A short prefix on each member
 * name marks its table.
 */
using System;
using Pro.Common.Attributes;

namespace Pro.Common
{
    public enum EAdSearchAll
    {
        /// <summary>
        /// No member sets an explicit value, so each gets its declaration index starting at 0
        /// (PPause is 0, PTag 1, PName 2). Inserting or reordering members shifts every later
        /// number wherever these values are stored or compared as integers.
        /// </summary>
        [AttachSearchColumnData(MEditorDBTable.JW_Plan, SearchColumnValueType.Enum, "Pause","计划启用/暂停")]
        PPause,
        [AttachSearchColumnData(MEditorDBTable.JW_Plan, SearchColumnValueType.Enum, "Tag", "计划编辑状态")]
        PTag,
        [AttachSearchColumnData(MEditorDBTable.JW_Plan, SearchColumnValueType.String, "Name", "计划名称")]
        PName,
        [AttachSearchColumnData(MEditorDBTable.JW_Plan, SearchColumnValueType.Double, "Budget", "计划预算")]
        PBudget,
        [AttachSearchColumnData(MEditorDBTable.JW_Plan, SearchColumnValueType.Enum, "OnlineStatus", "计划审核状态")]
        POnlineStatus,
        /// <summary>
        /// StartDate and EndDate are tagged with the Double value type, like Budget, not String.
        /// </summary>
        [AttachSearchColumnData(MEditorDBTable.JW_Plan, SearchColumnValueType.Double, "StartDate", "计划开始时间")]
        PStartDate,
        [AttachSearchColumnData(MEditorDBTable.JW_Plan, SearchColumnValueType.Double, "EndDate", "计划结束时间")]
        PEndDate,

        /// <summary>
        /// Column names repeat across tables (Pause, Tag, Name, OnlineStatus), so a column string
        /// alone does not identify a field. The table argument is what tells GPause from PPause.
        /// </summary>
        [AttachSearchColumnData(MEditorDBTable.JW_Group, SearchColumnValueType.Enum, "Pause", "组启用/暂停")]
        GPause,
        [AttachSearchColumnData(MEditorDBTable.JW_Group, SearchColumnValueType.Enum, "Tag", "组编辑状态")]
        GTag,
        [AttachSearchColumnData(MEditorDBTable.JW_Group, SearchColumnValueType.String, "Name", "组名称")]
        GName,
        [AttachSearchColumnData(MEditorDBTable.JW_Group, SearchColumnValueType.Double, "Price", "组出价")]
        GPrice,
        [AttachSearchColumnData(MEditorDBTable.JW_Group, SearchColumnValueType.Enum, "OnlineStatus", "组审核状态")]
        GOnlineStatus,

        /// <summary>
        /// Keyword entries use Word as their name column, where plans and groups use Name.
        /// </summary>
        [AttachSearchColumnData(MEditorDBTable.JW_Keyword, SearchColumnValueType.Enum, "Pause", "关键词启用/暂停")]
        KPause,
        [AttachSearchColumnData(MEditorDBTable.JW_Keyword, SearchColumnValueType.Enum, "Tag", "关键词编辑状态")]
        KTag,
        [AttachSearchColumnData(MEditorDBTable.JW_Keyword, SearchColumnValueType.String, "Word", "关键词名称")]
        KKeyword,
        [AttachSearchColumnData(MEditorDBTable.JW_Keyword, SearchColumnValueType.Enum, "OnlineStatus", "关键词审核状态")]
        KOnlineStatus,
        [AttachSearchColumnData(MEditorDBTable.JW_Keyword, SearchColumnValueType.Enum, "MobileOnlineStatus", "关键词移动审核状态")]
        KMobileOnlineStatus,
        [AttachSearchColumnData(MEditorDBTable.JW_Keyword, SearchColumnValueType.Double, "Price", "关键词出价")]
        KPrice,
        [AttachSearchColumnData(MEditorDBTable.JW_Keyword, SearchColumnValueType.String, "VisitUrl", "关键词访问URL")]
        KUrl,
        [AttachSearchColumnData(MEditorDBTable.JW_Keyword, SearchColumnValueType.String, "MobileVisitUrl", "关键词移动访问URL")]
        KMobileUrl,
        /// <summary>
        /// The member name KMathType differs from the column string it maps to, MatchType.
        /// </summary>
        [AttachSearchColumnData(MEditorDBTable.JW_Keyword, SearchColumnValueType.Enum, "MatchType", "关键词匹配方式")]
        KMathType,

        /// <summary>
        /// Idea fields are all String except Pause, Tag and OnlineStatus, which are Enum.
        /// </summary>
        [AttachSearchColumnData(MEditorDBTable.JW_Idea, SearchColumnValueType.Enum, "Pause", "创意启用/暂停")]
        IPause,
        [AttachSearchColumnData(MEditorDBTable.JW_Idea, SearchColumnValueType.Enum, "Tag", "创意编辑状态")]
        ITag,
        [AttachSearchColumnData(MEditorDBTable.JW_Idea, SearchColumnValueType.String, "Title", "创意标题")]
        ITitle,
        [AttachSearchColumnData(MEditorDBTable.JW_Idea, SearchColumnValueType.String, "Desc1", "创意描述1")]
        IDescription1,
        [AttachSearchColumnData(MEditorDBTable.JW_Idea, SearchColumnValueType.String, "Desc2", "创意描述2")]
        IDescription2,
        [AttachSearchColumnData(MEditorDBTable.JW_Idea, SearchColumnValueType.String, "VisitUrl", "创意访问URL")]
        IVisitUrl,
        [AttachSearchColumnData(MEditorDBTable.JW_Idea, SearchColumnValueType.String, "MobileVisitUrl", "创意移动访问URL")]
        IMobileVisitUrl,
        [AttachSearchColumnData(MEditorDBTable.JW_Idea, SearchColumnValueType.String, "ShowUrl", "创意显示URL")]
        IShowUrl,
        [AttachSearchColumnData(MEditorDBTable.JW_Idea, SearchColumnValueType.String, "MobileShowUrl", "创意移动显示URL")]
        IMobileShowUrl,
        [AttachSearchColumnData(MEditorDBTable.JW_Idea, SearchColumnValueType.Enum, "OnlineStatus", "创意审核状态")]
        IOnlineStatus,

        /// <summary>
        /// The sublink and image groups begin with a DeviceType Enum column, which the plan, group,
        /// keyword, idea and phone groups lack.
        /// </summary>
        [AttachSearchColumnData(MEditorDBTable.JW_Sublink, SearchColumnValueType.Enum, "DeviceType", "子链投放设备")]
        SDeviceType,
        [AttachSearchColumnData(MEditorDBTable.JW_Sublink, SearchColumnValueType.Enum, "Pause", "子链启用/暂停")]
        SPause,
        [AttachSearchColumnData(MEditorDBTable.JW_Sublink, SearchColumnValueType.Enum, "Tag", "子链编辑状态")]
        STag,
        [AttachSearchColumnData(MEditorDBTable.JW_Sublink, SearchColumnValueType.String, "Desc", "子链文字")]
        SDescription,
        [AttachSearchColumnData(MEditorDBTable.JW_Sublink, SearchColumnValueType.Enum, "OnlineStatus", "子链审核状态")]
        SOnlineStatus,
        [AttachSearchColumnData(MEditorDBTable.JW_Sublink, SearchColumnValueType.String, "DescUrl", "子链链接")]
        SDescriptionUrl,

        /// <summary>
        /// Phone members use the MP prefix and image members SI, so the first letter alone does not
        /// give the table: S marks sublinks while SI marks images.
        /// </summary>
        [AttachSearchColumnData(MEditorDBTable.JW_Phone, SearchColumnValueType.Enum, "Pause", "电话启用/暂停")]
        MPPause,
        [AttachSearchColumnData(MEditorDBTable.JW_Phone, SearchColumnValueType.Enum, "Tag", "电话编辑状态")]
        MPTag,
        [AttachSearchColumnData(MEditorDBTable.JW_Phone, SearchColumnValueType.String, "Num", "电话号码")]
        MPPhoneNum,
        [AttachSearchColumnData(MEditorDBTable.JW_Phone, SearchColumnValueType.Enum, "OnlineStatus", "电话审核状态")]
        MPOnlineStatus,

        [AttachSearchColumnData(MEditorDBTable.JW_Image, SearchColumnValueType.Enum, "DeviceType", "图片投放设备")]
        SIDeviceType,
        [AttachSearchColumnData(MEditorDBTable.JW_Image, SearchColumnValueType.Enum, "Pause", "图片启用/暂停")]
        SIPause,
        [AttachSearchColumnData(MEditorDBTable.JW_Image, SearchColumnValueType.Enum, "Tag", "图片编辑状态")]
        SITag,
        [AttachSearchColumnData(MEditorDBTable.JW_Image, SearchColumnValueType.Enum, "OnlineStatus", "图片审核状态")]
        SIOnlineStatus,
        /// <summary>
        /// The trailing comma after the last member is legal in C#, and it lets a new field be
        /// appended without editing this line.
        /// </summary>
        [AttachSearchColumnData(MEditorDBTable.JW_Image, SearchColumnValueType.String, "Link", "图片链接")]
        SILink,
    }
}
