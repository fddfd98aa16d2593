/*
 * Declares three enums and nothing else. SearchType is a flat list of states numbered by position.
 * Each member of EAdSearchColumns pairs a level of the ad tree with a value kind, a property name
 * string and a display label, through the AttachSearchColumnData attribute imported here.
 * PreviewFlag's Pc member is a second name for Left. Only Pc sets a number explicitly, so every
 * other integer value depends on declaration order.
 */
using Pro.Common.Attributes;

namespace Pro.ProShenma.CommonClass
{
    /// <summary>
    /// Values run from None = 0 to EmptyGroup = 20 in declaration order. Inserting or reordering
    /// members shifts every later number, so any value kept as an integer outside this enum would
    /// then map to a different member.
    /// </summary>
    public enum SearchType
    {
        /// <summary>
        /// None takes 0, which is also the value of any SearchType field left uninitialised.
        /// </summary>
        None,
        BasePublish,
        BaseRepeatKeyword,
        BaseRepeatIdea,
        TempAdvance,
        Advance,
        Error,
        NoWildcards, //没有通配符
        EmptyKeyWordGroup,
        EmptyIdeaGroup,
        Add, //新增
        Update, //更新
        Delete, //删除
        /// <summary>
        /// The repeat members go account, plan and group for keywords (13 to 15), then account,
        /// plan and group for ideas (16 to 18). The keyword and idea variants of the same scope
        /// therefore differ by exactly 3.
        /// </summary>
        RepeatKeywordInAccount, //帐户重复关键词
        RepeatKeywordInPlan, //计划内重复关键词
        RepeatKeywordInGroup, //组内重复关键词
        RepeatIdeaInAccount, //帐户内重复创意
        RepeatIdeaInPlan, //计划重复创意
        RepeatIdeaInGroup, //组内重复创意
        /// <summary>
        /// EmptyPlan and EmptyGroup close the list as 19 and 20, so a member appended after them
        /// takes 21 without disturbing existing values.
        /// </summary>
        EmptyPlan,//账户里没有计划
        EmptyGroup //计划里没有单元
    }

    /// <summary>
    /// 搜索时需要搜索的树表列
    /// </summary>
    public enum EAdSearchColumns
    {
        /// <summary>
        /// The attribute arguments are, in order, the tree level, the value kind, the property name
        /// string and the label. The property name alone is not unique: Pause, Tag and OnlineStatus
        /// recur on every one of the nine levels. Only the level argument tells PPause apart from
        /// GPause or KPause.
        /// </summary>
        [AttachSearchColumnData(SearchColumnType.Plan, SearchColumnValueType.Int, "Pause", "计划启用/暂停")] PPause,
        [AttachSearchColumnData(SearchColumnType.Plan, SearchColumnValueType.Int, "Tag", "计划编辑状态")] PTag,
        /// <summary>
        /// The plan level alone uses all three value kinds: Int for PPause, String for PName and
        /// Float for PBudget.
        /// </summary>
        [AttachSearchColumnData(SearchColumnType.Plan, SearchColumnValueType.String, "PlanName", "计划名称")] PName,
        [AttachSearchColumnData(SearchColumnType.Plan, SearchColumnValueType.Float, "Budget", "计划预算")] PBudget,
        [AttachSearchColumnData(SearchColumnType.Plan, SearchColumnValueType.Int, "OnlineStatus", "计划审核状态")] POnlineStatus,

        [AttachSearchColumnData(SearchColumnType.Group, SearchColumnValueType.Int, "Pause", "单元启用/暂停")] GPause,
        [AttachSearchColumnData(SearchColumnType.Group, SearchColumnValueType.Int, "Tag", "单元编辑状态")] GTag,
        [AttachSearchColumnData(SearchColumnType.Group, SearchColumnValueType.String, "GroupName", "单元名称")] GName,
        [AttachSearchColumnData(SearchColumnType.Group, SearchColumnValueType.Float, "Price", "单元出价")] GPrice,
        [AttachSearchColumnData(SearchColumnType.Group, SearchColumnValueType.Int, "OnlineStatus", "单元审核状态")] GOnlineStatus,
        /// <summary>
        /// The "AdPlatformOS" string appears nowhere else in this enum, so GAdPlatformOS is the
        /// only group column with no counterpart on another level.
        /// </summary>
        [AttachSearchColumnData(SearchColumnType.Group, SearchColumnValueType.Int, "AdPlatformOS","广告投放系统")] GAdPlatformOS,

        [AttachSearchColumnData(SearchColumnType.KeyWord, SearchColumnValueType.Int, "Pause", "关键词启用/暂停")] KPause,
        [AttachSearchColumnData(SearchColumnType.KeyWord, SearchColumnValueType.Int, "Tag", "关键词编辑状态")] KTag,
        [AttachSearchColumnData(SearchColumnType.KeyWord, SearchColumnValueType.String, "Keyword", "关键词名称")] KKeyword,
        [AttachSearchColumnData(SearchColumnType.KeyWord, SearchColumnValueType.Int, "OnlineStatus", "关键词审核状态")] KOnlineStatus,
        [AttachSearchColumnData(SearchColumnType.KeyWord, SearchColumnValueType.Float, "Price", "关键词出价")] KPrice,
        [AttachSearchColumnData(SearchColumnType.KeyWord, SearchColumnValueType.String, "Url", "关键词访问URL")] KUrl,
        [AttachSearchColumnData(SearchColumnType.KeyWord, SearchColumnValueType.Int, "MatchType", "关键词匹配方式")] KMathType,

        [AttachSearchColumnData(SearchColumnType.Idea, SearchColumnValueType.Int, "Pause", "创意启用/暂停")] IPause,
        [AttachSearchColumnData(SearchColumnType.Idea, SearchColumnValueType.Int, "Tag", "创意编辑状态")] ITag,
        [AttachSearchColumnData(SearchColumnType.Idea, SearchColumnValueType.String, "Title", "创意标题")] ITitle,
        /// <summary>
        /// The idea level lists only Description1. The sublink level lists Description1 to
        /// Description4 and the image-link level lists Description1 to Description3, so the same
        /// "Description1" string names a different column depending on the level argument.
        /// </summary>
        [AttachSearchColumnData(SearchColumnType.Idea, SearchColumnValueType.String, "Description1", "创意描述1")] IDescription1,
        [AttachSearchColumnData(SearchColumnType.Idea, SearchColumnValueType.String, "VisitUrl", "创意访问URL")] IVisitUrl,
        [AttachSearchColumnData(SearchColumnType.Idea, SearchColumnValueType.String, "ShowUrl", "创意显示URL")] IShowUrl,
        [AttachSearchColumnData(SearchColumnType.Idea, SearchColumnValueType.Int, "OnlineStatus", "创意审核状态")] IOnlineStatus,

        [AttachSearchColumnData(SearchColumnType.SubLink, SearchColumnValueType.Int, "Pause", "子链启用/暂停")] SPause,
        [AttachSearchColumnData(SearchColumnType.SubLink, SearchColumnValueType.Int, "Tag", "子链编辑状态")] STag,
        [AttachSearchColumnData(SearchColumnType.SubLink, SearchColumnValueType.String, "Description1", "子链一名称")] SDescription1,
        [AttachSearchColumnData(SearchColumnType.SubLink, SearchColumnValueType.String, "Description2", "子链二名称")] SDescription2,
        [AttachSearchColumnData(SearchColumnType.SubLink, SearchColumnValueType.String, "Description3", "子链三名称")] SDescription3,
        [AttachSearchColumnData(SearchColumnType.SubLink, SearchColumnValueType.String, "Description4", "子链四名称")] SDescription4,
        [AttachSearchColumnData(SearchColumnType.SubLink, SearchColumnValueType.String, "DescriptionUrl1", "子链一URL")] SDescriptionUrl1,
        [AttachSearchColumnData(SearchColumnType.SubLink, SearchColumnValueType.String, "DescriptionUrl2", "子链二URL")] SDescriptionUrl2,
        [AttachSearchColumnData(SearchColumnType.SubLink, SearchColumnValueType.String, "DescriptionUrl3", "子链三URL")] SDescriptionUrl3,
        [AttachSearchColumnData(SearchColumnType.SubLink, SearchColumnValueType.String, "DescriptionUrl4", "子链四URL")] SDescriptionUrl4,
        [AttachSearchColumnData(SearchColumnType.SubLink, SearchColumnValueType.Int, "OnlineStatus", "子链审核状态")] SOnlineStatus,

        /// <summary>
        /// Mobile-level members use the MP prefix. "PhoneNum" is a String here and again on the
        /// AdvanceImgLink level as ACPhoneNum.
        /// </summary>
        [AttachSearchColumnData(SearchColumnType.Mobile, SearchColumnValueType.Int, "Pause", "电话启用/暂停")] MPPause,
        [AttachSearchColumnData(SearchColumnType.Mobile, SearchColumnValueType.Int, "Tag", "电话编辑状态")] MPTag,
        [AttachSearchColumnData(SearchColumnType.Mobile, SearchColumnValueType.String, "PhoneNum", "电话号码")] MPPhoneNum,
        [AttachSearchColumnData(SearchColumnType.Mobile, SearchColumnValueType.Int, "OnlineStatus", "电话审核状态")] MPOnlineStatus,

        /// <summary>
        /// A single A prefix marks the APP level, while AC marks AdvanceImgLink and AP marks
        /// AdvanceApp. APause and APPause therefore belong to different levels.
        /// </summary>
        [AttachSearchColumnData(SearchColumnType.APP, SearchColumnValueType.Int, "Pause", "APP启用/暂停")] APause,
        [AttachSearchColumnData(SearchColumnType.APP, SearchColumnValueType.Int, "Tag", "APP编辑状态")] ATag,
        [AttachSearchColumnData(SearchColumnType.APP, SearchColumnValueType.Int, "OnlineStatus", "APP审核状态")] AOnlineStatus,
        [AttachSearchColumnData(SearchColumnType.APP, SearchColumnValueType.String, "APPName", "APP名称")] AAPPName,
        [AttachSearchColumnData(SearchColumnType.APP, SearchColumnValueType.String, "DownloadAddrIOS", "IOS下载地址")] ADownloadAddrIOS,
        [AttachSearchColumnData(SearchColumnType.APP, SearchColumnValueType.String, "DownloadAddrAndroid", "Android下载地址")] ADownloadAddrAndroid,
        [AttachSearchColumnData(SearchColumnType.APP, SearchColumnValueType.String, "DetailAddrAndroid", "Android应用详情地址")] ADetailAddrAndroid,

        [AttachSearchColumnData(SearchColumnType.AdvanceImgLink, SearchColumnValueType.Int, "Pause", "图文启用/暂停")] ACPause,
        [AttachSearchColumnData(SearchColumnType.AdvanceImgLink, SearchColumnValueType.Int, "Tag", "图文编辑状态")] ACTag,
        [AttachSearchColumnData(SearchColumnType.AdvanceImgLink, SearchColumnValueType.String, "Title", "图文标题")] ACTitle,
        [AttachSearchColumnData(SearchColumnType.AdvanceImgLink, SearchColumnValueType.String, "Description1", "图文描述一")] ACDescription1,
        [AttachSearchColumnData(SearchColumnType.AdvanceImgLink, SearchColumnValueType.String, "Description2", "图文描述二")] ACDescription2,
        [AttachSearchColumnData(SearchColumnType.AdvanceImgLink, SearchColumnValueType.String, "Description3", "图文描述三")] ACDescription3,
        [AttachSearchColumnData(SearchColumnType.AdvanceImgLink, SearchColumnValueType.String, "PhoneNum", "电话号码")] ACPhoneNum,
        [AttachSearchColumnData(SearchColumnType.AdvanceImgLink, SearchColumnValueType.String, "VisitUrl", "图文访问URL")] ACVisitUrl,
        [AttachSearchColumnData(SearchColumnType.AdvanceImgLink, SearchColumnValueType.String, "ShowUrl", "图文显示URL")] ACShowUrl,
        [AttachSearchColumnData(SearchColumnType.AdvanceImgLink, SearchColumnValueType.Int, "OnlineStatus", "图文审核状态")] ACOnlineStatus,

        /// <summary>
        /// The AdvanceApp level repeats the APP download strings DownloadAddrIOS and
        /// DownloadAddrAndroid. It has no DetailAddrAndroid entry, which only the APP level lists.
        /// </summary>
        [AttachSearchColumnData(SearchColumnType.AdvanceApp, SearchColumnValueType.Int, "Pause", "强样式启用/暂停")] APPause,
        [AttachSearchColumnData(SearchColumnType.AdvanceApp, SearchColumnValueType.Int, "Tag", "强样式编辑状态")] APTag,
        [AttachSearchColumnData(SearchColumnType.AdvanceApp, SearchColumnValueType.String, "Title", "强样式标题")] APTitle,
        [AttachSearchColumnData(SearchColumnType.AdvanceApp, SearchColumnValueType.String, "Description", "强样式描述")] APDescription,
        [AttachSearchColumnData(SearchColumnType.AdvanceApp, SearchColumnValueType.String, "APPName", "强样式APP名称")] APAPPName,
        [AttachSearchColumnData(SearchColumnType.AdvanceApp, SearchColumnValueType.String, "DownloadAddrIOS", "强样式IOS地址")] APDownloadAddrIOS,
        [AttachSearchColumnData(SearchColumnType.AdvanceApp, SearchColumnValueType.String, "DownloadAddrAndroid", "强样式Android地址")] APDownloadAddrAndroid,
        [AttachSearchColumnData(SearchColumnType.AdvanceApp, SearchColumnValueType.String, "VisitUrl", "强样式访问URL")] APVisitUrl,
        [AttachSearchColumnData(SearchColumnType.AdvanceApp, SearchColumnValueType.String, "ShowUrl", "强样式显示URL")] APShowUrl,
        /// <summary>
        /// APOnlineStatus is the 67th member, so its value is 66 when counting from PPause = 0. The
        /// per-level counts are 5 plan, 6 group, 7 keyword, 7 idea, 11 sublink, 4 mobile, 7 APP, 10
        /// image-link and 10 AdvanceApp.
        /// </summary>
        [AttachSearchColumnData(SearchColumnType.AdvanceApp, SearchColumnValueType.Int, "OnlineStatus", "强样式审核状态")] APOnlineStatus
    }

	/// <summary>
	/// Left through MobileExtension take 0 to 6 by position, and Pc adds no new value.
	/// </summary>
	public enum PreviewFlag
	{
		Left,Right,LeftLink,Mobile,Extension,ExtensionLink,MobileExtension,
            /// <summary>
            /// Pc equals Left, so both are 0 and compare equal. A switch cannot list both case Left
            /// and case Pc, because they are the same constant. Converting 0 back to a name yields
            /// only one of the two names.
            /// </summary>
            Pc = Left
        }
}
