using Pro.Common;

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
        [ExceptionInfo(0)]
        Wait = Waiting,
        [ExceptionInfo(64)]
        AccountGetInterface = 64,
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
            尾部 = Back,
            // The Sogou bidding screens' names: the search page parser (039) gives Left, Right or None.
            左侧 = Left,
            右侧 = Right,
            无展现 = None,
            查看中 = 20,
            徘徊中 = 21,
            // The Sogou keyword-bidding page's names: its export reads 左位/右位 as the left and right side, and its
            // rank sort scores 首, 中, 尾, 或 (4 to 1) and 头 (0).
            左位 = Left,
            右位 = Right,
            头 = 22,
            首 = 23,
            中 = 24,
            尾 = 25,
            或 = 26,
            // The rank-check result the Sogou page shows: 通用推广 while the check still runs, 手机推广 before it is set.
            手机推广 = 27,
            通用推广 = 28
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
        // Four ways under the names each part gives them: PC loop 0, PC once 1, mobile once 2, mobile loop 3 (the
        // numbers the Baidu page's way quick search reads). Shenma: the PC editor stores Loop/Once, the mobile editor
        // Time/逐词移动出价 (the mobile once the page reads); the manager ends a rule after one run for AutoBidTask/OnceBidTask and keeps
        // the PC snapshot for AutoBidPC/AutoBidTask; the row loaders read Rank/RankTop and MobileRank/MobileRankTop as
        // PC and mobile. Each name carries its way's text, whichever name the value prints as.
        [AttachBinderData("搜索-循环出价")]
        Loop,
        [AttachBinderData("搜索-调整一次")]
        Once,
        [AttachBinderData("移动-循环出价")]
        Time = 3,
        [AttachBinderData("移动-循环出价")]
        Mobile_Price = Time,
        [AttachBinderData("移动-单次出价")]
        Mobile_Rank = 2,
        [AttachBinderData("搜索-调整一次")]
        Rank = Once,
        [AttachBinderData("搜索-循环出价")]
        RankTop = Loop,
        [AttachBinderData("移动-单次出价")]
        MobileRank = Mobile_Rank,
        [AttachBinderData("移动-循环出价")]
        MobileRankTop = Time,
        [AttachBinderData("搜索-调整一次")]
        AutoBidTask = Once,
        [AttachBinderData("移动-单次出价")]
        OnceBidTask = Mobile_Rank,
        [AttachBinderData("搜索-循环出价")]
        AutoBidPC = Loop,
        [AttachBinderData("搜索-调整一次")]
        Fixed = Once,
        [AttachBinderData("搜索-循环出价")]
        Normal = Loop,
        [AttachBinderData("移动-循环出价")]
        Move = Time,
        [AttachBinderData("移动-单次出价")]
        立即下线 = Mobile_Rank,
            // The Sogou parts name each of its four ways several times: the keyword page's PC rules (None, PC: its
            // restart passes them as the once and the loop way) and mobile rules (Move, PC_And_Move), the PC and mobile
            // pairs the bid instance checks a keyword for (prepare/seve, website/websiteprepare) and the other page
            // edition's pairs (InboxPosition/SearchScreen and their _mobile names, also once and loop).
            [AttachBinderData("搜索-调整一次")]
            None = Fixed,
            [AttachBinderData("搜索-循环出价")]
            PC = Normal,
            [AttachBinderData("移动-单次出价")]
            PC_And_Move = 立即下线,
            [AttachBinderData("搜索-循环出价")]
            prepare = Normal,
            [AttachBinderData("搜索-调整一次")]
            seve = Fixed,
            [AttachBinderData("移动-循环出价")]
            website = Move,
            [AttachBinderData("移动-单次出价")]
            websiteprepare = 立即下线,
            [AttachBinderData("搜索-循环出价")]
            SearchScreen = Normal,
            [AttachBinderData("搜索-调整一次")]
            InboxPosition = Fixed,
            [AttachBinderData("移动-循环出价")]
            SearchScreen_mobile = Move,
            [AttachBinderData("移动-单次出价")]
            InboxPosition_mobile = 立即下线,
            [AttachBinderData("搜索-调整一次")]
            逐词出价 = Once,
            [AttachBinderData("搜索-循环出价")]
            分时出价 = Loop,
            [AttachBinderData("移动-循环出价")]
            分时移动出价 = Time,
            [AttachBinderData("移动-单次出价")]
            逐词移动出价 = Mobile_Rank,
            [AttachBinderData("搜索-循环出价")]
            PC价格优先 = PC,
            [AttachBinderData("搜索-调整一次")]
            PC排名优先 = Rank,
            // The Sogou rule editors' ways: the Sogou manager pauses Fixed and 立即下线 after a run and
            // keeps the PC snapshot for Normal and Fixed.
            [AttachBinderData("搜索-循环出价")]
            循环出价 = Normal,
            [AttachBinderData("搜索-调整一次")]
            调整一次 = Fixed,
            [AttachBinderData("移动-循环出价")]
            循环点击 = Move,
            [AttachBinderData("移动-单次出价")]
            单次出价 = 立即下线,
            点击 = 27,
            花费 = 28,
            // The Sogou keyword-bidding page's PC and mobile ways (the Sogou manager's Normal, Move and 立即下线).
            [AttachBinderData("搜索-循环出价")]
            PC优先 = Normal,
            [AttachBinderData("移动-循环出价")]
            移动优先 = Move,
            [AttachBinderData("移动-单次出价")]
            移动 = 立即下线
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
        Only,
        // The Sogou rule editors' targets: the tab Tags of BiddingRule.xaml (排名控制 0, 搜索控制 1, 侧栏控制 2,
        // 首位首页 3) and BiddingRuleMobile.xaml (指定出价 0, 左侧 1, 右侧 2, 指定排名 3) are these values; the
        // keyword view names the same targets by their lowest-price texts.
        排名控制 = 0,
        指定出价 = 0,
        首页最低出价 = 0,
        搜索控制_固定位置 = 1,
        指定范围_左侧 = 1,
        左侧第XX位最低出价 = 1,
        侧栏控制_固定位置 = 2,
        指定范围_右侧 = 2,
        右侧第XX位最低出价 = 2,
        首位首页_展示至搜索首条 = 3,
        指定排名 = 3,
        锁一万一最低出价 = 3,
        搜索控制_浮动位置 = 12,
        保持固定排名_左侧 = 12,
        左侧XX到YY间位置最低出价 = 12,
        侧栏控制_浮动位置 = 13,
        保持固定排名_右侧 = 13,
        右侧XX到YY间位置最低出价 = 13
    }

    /// <summary>
    /// Outcome of a bid as the bid service reports it.
    /// </summary>
    public enum EBiddingCompleteStatus
    {
        // The Shenma page's 调价详情 leaves (成功 … 其它错误, a few names each) take the statuses a round stores (ECompleteStatus)
        // that mean them; from Success on, the Baidu page's leaves keep their numbers.
        UpdatedAccountInDatabase = (int)ECompleteStatus.BidSucced,
        HttpSuccess = (int)ECompleteStatus.MatchSuccedLowPriceAddError,
        SuccessCalculatedYesUpdateAccountYes = (int)ECompleteStatus.SimulcastReset,
        SuccessCalculatedNoUpdateAccountYes = (int)ECompleteStatus.StopPauseAfterSuccess,
        sss = (int)ECompleteStatus.KeywordNotExist,
        BiddingDeleted = (int)ECompleteStatus.BiddingDelete,
        SsitemNotExist = (int)ECompleteStatus.CampaignNotExist,
        JietuError = (int)ECompleteStatus.CampaignStateDelete,
        PriceOverPvMaxLimit = (int)ECompleteStatus.NormalEnd,
        PriceGTETopPrice = (int)ECompleteStatus.MaxPrice,
        PriceGTEMaxPrice = (int)ECompleteStatus.NormalEnd,
        PriceGTEMobileMaxPrice = (int)ECompleteStatus.NormalEnd,
        ItemKyesdadasdasdasdasdsy = (int)ECompleteStatus.MaxPrice,
        HttpResultAccountStop = (int)ECompleteStatus.CampaignStateStopForAccount,
        HttpResultAccountPause = (int)ECompleteStatus.CampaignStateStop,
        HttpResultAccountUpdateLocked = (int)ECompleteStatus.AdGroupStateSuspend,
        HttpResultAccountUpdateAdd = (int)ECompleteStatus.AdGroupStateIllegal,
        SearchNoRealtimeBudget = (int)ECompleteStatus.NoBlance,
        SearchLackRealtimeBudget = (int)ECompleteStatus.StopQTWBalance,
        HttpError = (int)ECompleteStatus.NetException,
        HttpResultAccountError = (int)ECompleteStatus.ServiceApiUnavailable,
        HttpResultKeywordError = (int)ECompleteStatus.TimeOutError,
        HttpErrorShenma = (int)ECompleteStatus.ServiceForbidden,
        HttpResultAccountErrorShenma = (int)ECompleteStatus.CampaignStateError,
        HttpResultKeywordErrorShenma = (int)ECompleteStatus.AdGroupStateError,
        HttpResultKeywordPausingPending = (int)ECompleteStatus.KeywordStateNotPay,
        ResultBiddingDCtlLessStep = (int)ECompleteStatus.KeywordStateInvalid,
        ItemIsPause = (int)ECompleteStatus.KeywordStateUnavailable,
        ResultFromBiddingFailKeywordYesNoWords = (int)ECompleteStatus.KeywordStateError,
        ResultFromBiddingFailKeywordIsDeleted = (int)ECompleteStatus.KeywordStateIsDelete,
        ResultBiddingFailItemKeywordDctlChange = (int)ECompleteStatus.UrlStatusError,
        KeywordExpfdsait = (int)ECompleteStatus.InvalidDirigibilityUnallowBidAgain,
        KeywordExptwoe = (int)ECompleteStatus.InvalidDirigibilityBidAgain,
        ResultFromBiddingFailHasNoValue = (int)ECompleteStatus.NoDataRuleUnallowBidAgain,
        JsonFail = (int)ECompleteStatus.InvalidParameterError,
        ItemFail = (int)ECompleteStatus.StopMaxNumber,
        ResultBiddingSwitchClosed = (int)ECompleteStatus.MatchNotStopPause,
        ResultFromBiddingFail = (int)ECompleteStatus.NoDataRuleAllowBidAgain,
        SMUserNameError = (int)ECompleteStatus.CampaignStateInvalid,
        HttpStatusCancel = (int)ECompleteStatus.InspectionTimeAllowBidAgain,
        Yusules = (int)ECompleteStatus.BiddingEstimateAllowRunAgain,
        Success = 41,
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
        // The Shenma page's 调价状态 leaves read Idle, Wait, Done (with Locked and Bidding) and Finish; its manager writes
        // a round that runs again as BiddingError (waiting) and one that ended as BiddingSucceed or BiddingFailed
        // (finished), and 开启 writes Wait. Each name carries its state's text, whichever name the value prints as.
        Success,
        ToPause,
        [AttachBinderData("暂停")]
        Pause,
        [AttachBinderData("空闲")]
        Idle,
        [AttachBinderData("等待调价")]
        Wait,
        [AttachBinderData("调价中")]
        Done,
        Locked,
        [AttachBinderData("调价中")]
        Bidding,
        [AttachBinderData("调价结束")]
        Finish,
        [AttachBinderData("等待调价")]
        BiddingError = Wait,
        [AttachBinderData("调价结束")]
        BiddingSucceed = Finish,
        [AttachBinderData("调价结束")]
        BiddingFailed = Finish,
        Running = 12,
        Complete,
        CompleteMaxBidErr,
        Completed,
        Start,
        End,
        AdladPause,
        BaiduPause,
        ProgramPause,
        None,
            [AttachBinderData("调价中")]
            开启调价 = Bidding,
            关闭通道 = 22
        }

    /// <summary>
    /// Whether a keyword's bidding is paused.
    /// </summary>
    public enum EBiddingPause
    {
        Default,
        // Running and paused under the names each part gives them: the Shenma PC editor stores Resume/Pause, its mobile
        // editor Start/Stop, 开启PC调价 Open; the Shenma manager goes on while Running, its page's live update reads 开启
        // and its quick searches Open/Close. Each name carries its state's text, whichever name the value prints as.
        [AttachBinderData("启动")]
        Resume,
        [AttachBinderData("暂停")]
        Pause,
        [AttachBinderData("启动")]
        Start = Resume,
        [AttachBinderData("暂停")]
        Stop = Pause,
        [AttachBinderData("启动")]
        Open = Resume,
        [AttachBinderData("暂停")]
        Close = Pause,
        [AttachBinderData("启动")]
        Running = Resume,
        [AttachBinderData("启动")]
        Normal = Resume,
        [AttachBinderData("启动")]
        Bidding = Resume,
        Null = 10,
        EffectiveTime,
        EffectiveRank,
            [AttachBinderData("启动")]
            开启 = Resume,
            删除 = 13,
            // The Sogou rule editors' states: the Sogou manager queues the next round while a bidding is Normal, its
            // page's live update reads Bidding and the row's description 正在启动/正在暂停.
            [AttachBinderData("启动")]
            恢复任务 = Normal,
            [AttachBinderData("启动")]
            启用 = Normal,
            [AttachBinderData("暂停")]
            暂停任务 = Pause,
            [AttachBinderData("暂停")]
            暂停 = Pause,
            [AttachBinderData("启动")]
            正在启动 = Normal,
            [AttachBinderData("暂停")]
            正在暂停 = Pause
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
        stop,
        固定出价,
        排名锁定,
        排名区间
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
        [AttachBinderData("固定虚高")]
        FixedMoney,
        [AttachBinderData("比例虚高")]
        ScaleMoney,
        None,
        [AttachBinderData("固定虚高")]
        固定虚高 = FixedMoney,
        [AttachBinderData("比例虚高")]
        比例虚高 = ScaleMoney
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
        IsEnable,
        // The Sogou keyword-bidding page lists the tasks whose download flag is neither 0 nor 1.
        是否下载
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
    /// What searches a bid task runs: the Shenma page's way quick searches filter a rule's way by these numbers.
    /// </summary>
    public enum TaskWay
    {
        OnceSearchDesktop = (int)EBiddingWays.Once,
        LoopSearchDesktop = (int)EBiddingWays.Loop,
        OnceSearchMobile = (int)EBiddingWays.OnceBidTask,
        LoopSearchMobile = (int)EBiddingWays.Time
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
        GetRanking,
        查询中 = GetRanking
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

        /// <summary>
        /// The outcome's text on the Sogou screens. The texts are not in the repo (the attribute carries only the entry
        /// number), so the entry number is handed back as text, as the obfuscator's string tables do.
        /// </summary>
        public string SogouDescription { get { return SortIndex.ToString(); } }
    }
}
