namespace Pro.Model.Bidding
{
    /// <summary>
    /// How a bid round of a keyword ended.
    /// </summary>
    public enum ECompleteStatus
    {
        [ExceptionInfo(0)]
        Waiting,
        [ExceptionInfo(1)]
        Preperated,
        [ExceptionInfo(2)]
        NormalEnd,
        [ExceptionInfo(3)]
        ServiceApiUnavailable,
        [ExceptionInfo(4)]
        CampaignStateStop,
        [ExceptionInfo(5)]
        CampaignStateOpen,
        [ExceptionInfo(6)]
        CampaignStateDelete,
        [ExceptionInfo(7)]
        CampaignStateStopForAccount,
        [ExceptionInfo(8)]
        CampaignNotExist,
        [ExceptionInfo(9)]
        CampaignStateInvalid,
        [ExceptionInfo(10)]
        CampaignStateError,
        [ExceptionInfo(11)]
        NetException,
        [ExceptionInfo(12)]
        AdGroupStateIllegal,
        [ExceptionInfo(13)]
        AdGroupStateSuspend,
        [ExceptionInfo(14)]
        AdGroupStateInvalid,
        [ExceptionInfo(15)]
        AdGroupStateError,
        [ExceptionInfo(16)]
        KeywordNotExist,
        [ExceptionInfo(17)]
        KeywordStateError,
        [ExceptionInfo(18)]
        KeywordStateInvalid,
        [ExceptionInfo(19)]
        KeywordStateNotPay,
        [ExceptionInfo(20)]
        KeywordStateIsDelete,
        [ExceptionInfo(21)]
        KeywordStateUnavailable,
        [ExceptionInfo(22)]
        BiddingPaused,
        [ExceptionInfo(23)]
        Exiting,
        [ExceptionInfo(24)]
        NoDataRuleAllowBidAgain,
        [ExceptionInfo(25)]
        InspectionTimeAllowBidAgain,
        [ExceptionInfo(26)]
        InvalidDirigibilityBidAgain,
        [ExceptionInfo(27)]
        BiddingEstimateAllowRunAgain,
        [ExceptionInfo(28)]
        MatchSuccedLowPriceAddError,
        [ExceptionInfo(29)]
        BidSucced,
        [ExceptionInfo(30)]
        SimulcastReset,
        [ExceptionInfo(31)]
        InvalidParameterError,
        [ExceptionInfo(32)]
        MatchNotStopPause,
        [ExceptionInfo(33)]
        NoDataRuleUnallowBidAgain,
        [ExceptionInfo(34)]
        InvalidDirigibilityUnallowBidAgain,
        [ExceptionInfo(35)]
        ServiceForbidden,
        [ExceptionInfo(36)]
        TimeOutError,
        [ExceptionInfo(37)]
        ClickBelowDefNotbid,
        [ExceptionInfo(38)]
        TopSpeedTimeRunAgain,
        [ExceptionInfo(39)]
        PkgLastCacheRunAgain,
        [ExceptionInfo(40)]
        BiddingDelete,
        [ExceptionInfo(41)]
        GroupBidCloseValue,
        [ExceptionInfo(42)]
        UrlStatusError,
        [ExceptionInfo(43)]
        OnlyBidCompanyKeyword,
        [ExceptionInfo(44)]
        FilterCompanyKeyword,
        [ExceptionInfo(45)]
        BidCompanyKeyword,
        [ExceptionInfo(46)]
        Success,
        [ExceptionInfo(47)]
        Again,
        [ExceptionInfo(48)]
        Unknown,
        [ExceptionInfo(49)]
        Exception,
        [ExceptionInfo(50)]
        LocalFail,
        [ExceptionInfo(51)]
        Verify,
        [ExceptionInfo(52)]
        LocalCookieError,
        [ExceptionInfo(53)]
        Stop,
        [ExceptionInfo(54)]
        StopCookie,
        [ExceptionInfo(55)]
        StopQTWCookie,
        [ExceptionInfo(56)]
        StopQTWBalance,
        [ExceptionInfo(57)]
        StopMaxNumber,
        [ExceptionInfo(58)]
        MaxPrice,
        [ExceptionInfo(59)]
        MinPrice,
        [ExceptionInfo(60)]
        NoBIDPosition,
        [ExceptionInfo(61)]
        StopPauseAfterSuccess,
        [ExceptionInfo(62)]
        MatchFail,
        [ExceptionInfo(63)]
        Wait,
        [ExceptionInfo(64)]
        AccountGetInterface,
        [ExceptionInfo(65)]
        Campaign_GetPrice,
        [ExceptionInfo(66)]
        OK,
        [ExceptionInfo(67)]
        Campaign_Fail,
        [ExceptionInfo(68)]
        Campaign_pause,
        [ExceptionInfo(69)]
        AdGroup_GetPrice,
        [ExceptionInfo(70)]
        AdGroup_Pause,
        [ExceptionInfo(71)]
        AdGroup_OffLine,
        [ExceptionInfo(72)]
        AdGroup_UnKnowStatus,
        [ExceptionInfo(73)]
        Keyword_IllegalAccess,
        [ExceptionInfo(74)]
        Keyword_GetPrice,
        [ExceptionInfo(75)]
        Keyword_Expired,
        [ExceptionInfo(76)]
        Keyword_buXuYao,
        [ExceptionInfo(77)]
        Keyword_pause,
        [ExceptionInfo(78)]
        Keyword_Deleted,
        [ExceptionInfo(79)]
        Keyword_StatusJiaoLI,
        [ExceptionInfo(80)]
        Keyword_StatusDaiShenHe,
        [ExceptionInfo(81)]
        Enable,
        [ExceptionInfo(82)]
        Start,
        [ExceptionInfo(83)]
        End,
        [ExceptionInfo(84)]
        AccountFail,
        [ExceptionInfo(85)]
        CheckAccountFail,
        [ExceptionInfo(86)]
        NoBlance,
        [ExceptionInfo(87)]
        Complete,
            [ExceptionInfo(88)]
            开启 = 88,
            [ExceptionInfo(89)]
            成功 = NormalEnd,
            [ExceptionInfo(90)]
            完成 = NormalEnd,
            [ExceptionInfo(91)]
            已通过 = 89,
            账户异常 = AccountFail,
            账户余额为零 = NoBlance
        }

    /// <summary>
    /// Where an ad shows on the search page.
    /// </summary>
    public enum EPostionType
    {
        [ExceptionInfo(92)]
        UnKnow,
        [ExceptionInfo(93)]
        OutPutNum,
        [ExceptionInfo(94)]
        Front,
        [ExceptionInfo(95)]
        Back,
        [ExceptionInfo(96)]
        HeadPosition,
        [ExceptionInfo(97)]
        LastPosition,
        [ExceptionInfo(98)]
        Left,
        [ExceptionInfo(99)]
        Right,
        [ExceptionInfo(100)]
        Null,
        [ExceptionInfo(101)]
        Failing,
        [ExceptionInfo(102)]
        Unknown,
        [ExceptionInfo(103)]
        PhoneFirst,
        [ExceptionInfo(104)]
        Up,
        [ExceptionInfo(105)]
        Down,
        [ExceptionInfo(106)]
        Sincere,
        [ExceptionInfo(107)]
        NotShow,
        [ExceptionInfo(108)]
        Top,
        [ExceptionInfo(109)]
        None,
        [ExceptionInfo(110)]
        AthwartLeft,
        [ExceptionInfo(111)]
        AthwartLeft_B,
            [ExceptionInfo(112)]
            首位 = Top,
            [ExceptionInfo(113)]
            前3 = Up,
            [ExceptionInfo(114)]
            异常 = Failing,
            [ExceptionInfo(115)]
            非首页 = NotShow,
            [ExceptionInfo(116)]
            无位置 = None,
            [ExceptionInfo(117)]
            头部 = Front,
            [ExceptionInfo(118)]
            尾部 = Back
        }

    /// <summary>
    /// How a position is shown.
    /// </summary>
    public enum EPostionDisplayType
    {
        [ExceptionInfo(119)]
        OutPutNum,
        [ExceptionInfo(120)]
        FirstTop,
        [ExceptionInfo(121)]
        Back,
        [ExceptionInfo(122)]
        Front
    }

    /// <summary>
    /// How a keyword is bid (once, in a loop, on a schedule; PC or mobile).
    /// </summary>
    public enum EBiddingWays
    {
        Loop,
        Once,
        Time,
        PC,
        Mobile_Price,
        Mobile_Rank,
        Rank,
        RankTop,
        MobileRank,
        MobileRankTop,
        AutoBidTask,
        OnceBidTask,
        AutoBidPC,
        Fixed,
        Normal,
        prepare,
        seve,
        website,
        websiteprepare,
        Move,
        PC_And_Move,
        None,
        SearchScreen,
        InboxPosition,
        SearchScreen_mobile,
        InboxPosition_mobile,
        立即下线,
            逐词出价 = Once,
            分时出价 = Loop,
            分时移动出价 = Time,
            逐词移动出价 = Mobile_Rank,
            PC价格优先 = PC,
            PC排名优先 = Rank
        }

    /// <summary>
    /// Which position a bid rule aims at.
    /// </summary>
    public enum EBiddingRulesType
    {
        NONE,
        LEFTANDSEARCH,
        LEFTANDSEARCH_SPACE,
        RIGHT,
        RIGHT_SPACE,
        MONITORING,
        BidBase,
        BidLeft,
        BidLeftMobile,
        BidRight,
        BidRightMobile,
        Only
    }

    /// <summary>
    /// Outcome of a bid as the bid service reports it.
    /// </summary>
    public enum EBiddingCompleteStatus
    {
        UpdatedAccountInDatabase,
        HttpSuccess,
        SuccessCalculatedYesUpdateAccountYes,
        SuccessCalculatedNoUpdateAccountYes,
        sss,
        BiddingDeleted,
        SsitemNotExist,
        JietuError,
        PriceOverPvMaxLimit,
        PriceGTETopPrice,
        PriceGTEMaxPrice,
        PriceGTEMobileMaxPrice,
        ItemKyesdadasdasdasdasdsy,
        HttpResultAccountStop,
        HttpResultAccountPause,
        HttpResultAccountUpdateLocked,
        HttpResultAccountUpdateAdd,
        SearchNoRealtimeBudget,
        SearchLackRealtimeBudget,
        HttpError,
        HttpResultAccountError,
        HttpResultKeywordError,
        HttpErrorShenma,
        HttpResultAccountErrorShenma,
        HttpResultKeywordErrorShenma,
        HttpResultKeywordPausingPending,
        ResultBiddingDCtlLessStep,
        ItemIsPause,
        ResultFromBiddingFailKeywordYesNoWords,
        ResultFromBiddingFailKeywordIsDeleted,
        ResultBiddingFailItemKeywordDctlChange,
        KeywordExpfdsait,
        KeywordExptwoe,
        ResultFromBiddingFailHasNoValue,
        JsonFail,
        ItemFail,
        ResultBiddingSwitchClosed,
        ResultFromBiddingFail,
        SMUserNameError,
        HttpStatusCancel,
        Yusules,
        Success,
        PriceSuccess,
        NoChangeSuccess,
        RankSuccess,
        FailDeleteAD,
        FailPromotionDeletedReason,
        FailUnitDeleted,
        FailAdGroupDeletedReason,
        FailIllegalBidPrice,
        FailMaxPriceNotEqualRank,
        FailMaxPriceRank1,
        FailMaxPriceRank4,
        FailExceedBidModifierRatio,
        FailPromotion,
        FailPausedPlan,
        FailSolutionPause,
        FailSolutionArchive,
        FailInsufficientBudget,
        FailInSufficientPlanBalance,
        FaiTimeout,
        FaiSocketError,
        FaiOtherHttpError,
        FaiBaiduTimeout,
        FailSocketError,
        FaiBaiduOtherHttpError,
        FailInvalidKeywordStatus,
        FailVeryLowQualityScore,
        FailKeywordReachMaxBid,
        FailLowQualityScoreKeyword,
        FaiBrandKeywordRankLessTwo,
        KeywordNull,
        IncorrectPriceFormat,
        KeywordNotFound,
        Fail,
        FailSomeFieldsEmpty,
        GetRankException,
        FailWebRequestBaiduException,
        FailSubmitPlexBiddingResultToServer,
        FailCatchException,
        FaiChineseRank,
        FailMachineSpringFestivalRank1
    }

    /// <summary>
    /// State of a keyword's bidding.
    /// </summary>
    public enum EBiddingStatus
    {
        Success,
        ToPause,
        Pause,
        Idle,
        Wait,
        Done,
        Locked,
        Bidding,
        Finish,
        BiddingError,
        BiddingSucceed,
        BiddingFailed,
        Running,
        Complete,
        CompleteMaxBidErr,
        Completed,
        Start,
        End,
        AdladPause,
        BaiduPause,
        ProgramPause,
        None,
            开启调价 = Bidding
        }

    /// <summary>
    /// Whether a keyword's bidding is paused.
    /// </summary>
    public enum EBiddingPause
    {
        Default,
        Resume,
        Pause,
        Start,
        Stop,
        Open,
        Close,
        Running,
        Normal,
        Bidding,
        Null,
        EffectiveTime,
        EffectiveRank,
            开启 = Default,
            删除 = 13
        }

    /// <summary>
    /// What a bid rule optimises for.
    /// </summary>
    public enum EBiddingRulesStrategy
    {
        MonitorOnly,
        StrategyRank,
        StrategyQuality,
        Rank,
        Spend,
        ClickRate,
        flexible,
        waiting,
        stop
    }

    /// <summary>
    /// How a rule's virtual ceiling is given.
    /// </summary>
    public enum EVirtualType
    {
        VirtualPrice,
        VirtualRate,
        NoVirtual,
        NoSet,
        Price,
        Percent,
        FixedMoney,
        ScaleMoney,
        None
    }

    /// <summary>
    /// How the rank of an ad is counted.
    /// </summary>
    public enum RankType
    {
        Absolute,
        Find
    }

    /// <summary>
    /// Columns of the bidding folder table.
    /// </summary>
    public enum EFolder
    {
        folderuuid,
        name,
        Folderuuid,
        Name,
        uuid
    }

    /// <summary>
    /// Columns of the bid log table (CreateDate names its CreateTime).
    /// </summary>
    public enum ETaskLog
    {
        TaskLoguuid,
        CreateDate,
        CreateTime
    }

    /// <summary>
    /// Columns of the bidding task table.
    /// </summary>
    public enum ETask
    {
        item_weburl_md5t,
        State,
        BiddingUUID,
        StartTime,
        RunDate,
        IsEnable
    }

    /// <summary>
    /// Columns of the keyword-to-folder table.
    /// </summary>
    public enum EFolderRelation
    {
        Parent,
        FolderId,
        folderid
    }

    /// <summary>
    /// Columns of the bidding table (one row a keyword under bidding).
    /// </summary>
    public enum EBidding
    {
        Biddinguuid,
        device,
        KeywordId,
        AccountId,
        BidAccountID,
        Quality,
        MatchType,
        BiddingPause,
        BiddingStatus,
        BiddingWay,
        BiddingCompleteStatus,
        KeyWord,
        Price,
        InitPrice,
        OnlineStatus,
        GroupId,
        PlanId,
        MobileRatio,
        InitMobilePrice,
        PreAdUrl,
        BidAdUrl,
        LastAdUrl,
        CId,
        AdgroupId,
        Id,
        Keyword,
        BiddingId,
        PauseData,
        BaiduBidStatus,
        ModuleKey,
        Exception,
        CurrentBidingPrice,
        CurrentMobileRatio,
        MobilePrice,
        WordStatus,
        TitleAndDes,
        VisitUrl,
        MobileDestinationUrl,
        subrangeid,
        netid,
        groupId,
        quality,
        matchType,
        pause,
        rankExist,
        biddingWay,
        completeStatus,
        keyword,
        onlinePrice,
        onlineStatus,
        mobileOnlinePrice,
        mobileRatio,
        mobileInitialPrice,
        initialPrice,
        mobileSSQuality,
        preAcceptableUrl,
        acceptUrl,
        displayUrl,
        CampaignId,
        PauseStatus,
        KeywordBidding,
        SOGOU_KEYPLANID,
        SOGOU_ADGROUPID,
        SOGOU_KEYWORDID,
        BIDDINGUUID,
        StartTime,
            CurrentPrice = 66,
            Ways = 67
        }

    /// <summary>
    /// Whether a bid round used, matched or stored a remembered rank.
    /// </summary>
    public enum EBidMemory
    {
        NotUsered,
        Usered,
        Used,
        NotPacHasMemory
    }

    /// <summary>
    /// What searches a bid task runs.
    /// </summary>
    public enum TaskWay
    {
        OnceSearchDesktop,
        LoopSearchDesktop,
        OnceSearchMobile,
        LoopSearchMobile
    }

    /// <summary>
    /// Whether a rank was found.
    /// </summary>
    public enum RankSate
    {
        NoRank,
        Exception,
        Completed,
        ErrorCompleted,
        GetRanking
    }
}

namespace Pro.Model.Bidding
{
    /// <summary>
    /// The device a keyword is bid for.
    /// </summary>
    public enum BiddingWay
    {
        Computer = 0,
        Mobile = 1
    }
}

namespace Pro.Model.Bidding
{
    /// <summary>The order a bid outcome (ECompleteStatus) is listed in: a smaller SortIndex first.</summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class ExceptionInfoAttribute : System.Attribute
    {
        public ExceptionInfoAttribute(int sortIndex)
        {
            SortIndex = sortIndex;
        }

        public int SortIndex { get; private set; }
    }
}
