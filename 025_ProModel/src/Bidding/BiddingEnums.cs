namespace Pro.Model.Bidding
{
    /// <summary>
    /// How a bid round of a keyword ended.
    /// </summary>
    public enum ECompleteStatus
    {
        Waiting,
        Preperated,
        NormalEnd,
        ServiceApiUnavailable,
        CampaignStateStop,
        CampaignStateOpen,
        CampaignStateDelete,
        CampaignStateStopForAccount,
        CampaignNotExist,
        CampaignStateInvalid,
        CampaignStateError,
        NetException,
        AdGroupStateIllegal,
        AdGroupStateSuspend,
        AdGroupStateInvalid,
        AdGroupStateError,
        KeywordNotExist,
        KeywordStateError,
        KeywordStateInvalid,
        KeywordStateNotPay,
        KeywordStateIsDelete,
        KeywordStateUnavailable,
        BiddingPaused,
        Exiting,
        NoDataRuleAllowBidAgain,
        InspectionTimeAllowBidAgain,
        InvalidDirigibilityBidAgain,
        BiddingEstimateAllowRunAgain,
        MatchSuccedLowPriceAddError,
        BidSucced,
        SimulcastReset,
        InvalidParameterError,
        MatchNotStopPause,
        NoDataRuleUnallowBidAgain,
        InvalidDirigibilityUnallowBidAgain,
        ServiceForbidden,
        TimeOutError,
        ClickBelowDefNotbid,
        TopSpeedTimeRunAgain,
        PkgLastCacheRunAgain,
        BiddingDelete,
        GroupBidCloseValue,
        UrlStatusError,
        OnlyBidCompanyKeyword,
        FilterCompanyKeyword,
        BidCompanyKeyword,
        Success,
        Again,
        Unknown,
        Exception,
        LocalFail,
        Verify,
        LocalCookieError,
        Stop,
        StopCookie,
        StopQTWCookie,
        StopQTWBalance,
        StopMaxNumber,
        MaxPrice,
        MinPrice,
        NoBIDPosition,
        StopPauseAfterSuccess,
        MatchFail,
        Wait,
        AccountGetInterface,
        Campaign_GetPrice,
        OK,
        Campaign_Fail,
        Campaign_pause,
        AdGroup_GetPrice,
        AdGroup_Pause,
        AdGroup_OffLine,
        AdGroup_UnKnowStatus,
        Keyword_IllegalAccess,
        Keyword_GetPrice,
        Keyword_Expired,
        Keyword_buXuYao,
        Keyword_pause,
        Keyword_Deleted,
        Keyword_StatusJiaoLI,
        Keyword_StatusDaiShenHe,
        Enable,
        Start,
        End,
        AccountFail,
        CheckAccountFail,
        NoBlance,
        Complete,
            开启 = 88,
            成功 = NormalEnd,
            完成 = NormalEnd,
            已通过 = 89
        }

    /// <summary>
    /// Where an ad shows on the search page.
    /// </summary>
    public enum EPostionType
    {
        UnKnow,
        OutPutNum,
        Front,
        Back,
        HeadPosition,
        LastPosition,
        Left,
        Right,
        Null,
        Failing,
        Unknown,
        PhoneFirst,
        Up,
        Down,
        Sincere,
        NotShow,
        Top,
        None,
        AthwartLeft,
        AthwartLeft_B,
            首位 = Top,
            前3 = Up,
            异常 = Failing,
            非首页 = NotShow,
            无位置 = None,
            头部 = Front,
            尾部 = Back
        }

    /// <summary>
    /// How a position is shown.
    /// </summary>
    public enum EPostionDisplayType
    {
        OutPutNum,
        FirstTop,
        Back,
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
