namespace Pro.Bidding.Enum
{
    /// <summary>
    /// The enums of the bidding core, nested so that callers name them as BidEnum.EXxx (or import them
    /// with using static). Every member name is one the parts use.
    /// </summary>
    public static partial class BidEnum
    {
        /// <summary>
        /// How a bid run, a check or a service call ended.
        /// </summary>
        public enum ECompleteStatus
        {
            None,
            Fail,
            Succeed,
            Active,
            Wait,
            RuleIsNull,
            AutoIgnoreKeyword,
            PauseTaskRestore,
            KeywordPriceAboveAlarmPrice,
            KeywordNotExist,
            KeywordNullity,
            MaxBidRetain,
            MaxBidBestRank,
            MaxBidSetRestore,
            MaxBidRestore,
            LockTargetRestore,
            KeywordNotBid,
            KeywordUpNotBid,
            KeywordDownNotBid,
            NormalEnd,
            OK,
            ErrorStatus,
            SystemCanceled,
            AbortStatus,
            ExistSucess,
            OperationIsCancle,
            eCancle,
            KeywordStateError,
            Sogou_Bid_Failed,
            ResFailUnkonw,
            ePlan_InforWrong,
            QH360_Complete_Cancle,
            QH360_Complete_KeywordStatus_Error,
            Keyword_pause,
            Web_Next_Step_Exit,
            CancleEntringQ,
            DataError,
            ready,
            Error,
            eAccountVerifyFail,
            ServerSucceed,
            AdPostionNotExist,
            NetException,
            开启,
            DeleteStauts,
            SystemErrorMsg,
            eGroup_InforWrong,
            Start,
            Keyword_GetPrice,
            AdGroupStateSuspend,
            AdGroupStateError,
            完成,
            成功,
            Complete,
            FailUnkonw,
            RefuseStatus,
            出价中,
            账户异常,
            初始,
            GetAdPostionError,
            KeywordVerifyOperationIsCancle,
            Verify_Inspection,
            eForResultTimeout,
            eGroup_Stop,
            eParameterIllegal,
            UpdateCanceled,
            Verify_PasswordError,
            VerifyTokenError,
            AccountBudgetInsufficientException,
            AccountBalanceInsufficientException,
            PlanBudgetInsufficientException,
            DailyQuotaInsufficientException,
            ERROR_PasswordError,
            ERROR_TokenError,
            ErrBudget,
            ErrBalance,
            ERROR_PlanQuotaInsufficient,
            ERROR_UserQuotaInsufficient,
            QH360_Complete_KeywordStatus_Cancle,
            密码错误,
            TOKEN有误,
            账户预算不足,
            账户余额不足,
            计划分配预算不足,
            子账户配额不足,
            Campaign_GetPrice,
            CampaignStateStop,
            CampaignStateOpen,
            CampaignStateDelete,
            CampaignStateStopForAccount,
            CampaignStateError,
            AdGroupStateIllegal,
            AdGroupStateInvalid,
            KeywordStateInvalid,
            KeywordStateNotPay,
            KeywordStateIsDelete,
            KeywordStateUnavailable,
            Preperated,
            PauseAssist,
            AuditSuccess,
            AuditFailed,
            UnderReview,
            EKV,
            Online,
            PendingDelete,
            Add,
            PendingPause,
            PendingCopy,
            PendingEKV,
            PendingSynchronous,
            PendingUpdate,
            IncreaseFailed,
            AddFailed,
            DeleteFailed,
            GetQueueFailed,
            Upping,
            Downing,
            Pausing,
            Deleting,
            Adding,
            AdjustNot,
            Bidding,
            PendingUp,
            PendingDown,
            MinUnreached,
            MaxExceed,
            Warning,
            Up,
            Down,
            OnPutting,
            GetQueueSuccess,
            GetQueue,
            WaitAdjust,
            WaitRetrying,
            AdjustNumIsZero,
            AdjustSuccess,
            AdjustBidFailed,
            StatusGetSuccess,
            StatusGetFailed,
            AlarmSuccess,
            AlarmFailed,
            Dialing,
            DialEnd,
            DialFailed,
            DialTargetNumIsZero,
            QueueDialEnd,
            QueueDialFailed,
            NotExistDialForTargetRanking,
            NotExistTargetRank,
            NeedCopy,
            DuplicateKeywordPlan,
            Analyzing,
            AnalyzeComplete,
            AnalyzeFail,
            PlanCrawlingAlone,
            CrawlingAlone,
            CrawlingOver,
            AccountFail,
            CheckAccountFail,
            Sogou_GetRegion_Failed,
            Web_Bid_Failed,
            Res_SearchInvalid,
            NotExist,
            PlanPauseStatus,
            NONE,
            BeginBid,
            CmpCostBeyondLimit,
            CmpPowerBeyondLimit,
            CmpOnline,
            手机无权限,
            runing,
            Header_Error,
            Header_InValid,
            Account_InValid,
            Account_MoneyLack,
            Exception,
            ePlan_Freeze,
            PreviewException,
            UrlRequestException,
            ServerUpdateExcep,
            AboveAlarmPriceException,
            ERROR_OverOneRankPrice,
            QH360_Complete_Exception,
            QH360_Complete_KeywordStatus_Price_Low,
            QH360_Complete_KeywordStatus_PartialPause,
            QH360_Complete_KeywordStatus_KeywordNoPCAuthority,
            不高于设定价格,
            AdGroup_UnKnowStatus,
            Keyword_IllegalAccess,
            Keyword_Expired,
            Keyword_buXuYao,
            Keyword_Deleted,
            End,
            ServiceApiUnavailable,
            CampaignNotExist,
            CampaignStateInvalid,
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
            Waiting,
            已通过,
            SellFlag,
            等待中,
            依赖关键词下线,
            等待上线,
            已下线,
            触发下线频率降低继续,
            触发下线频率降低暂停,
            竞价平稳,
            已暂停,
            ThisWeek,
            LastWeek,
            Completed,
            Deleted,
            AdjustPriceFailed,
            NoBlance,
            Default,
            Sogou_Account_OutOfServiceTime,
            Web_Network_Error,
            Sogou_KeyWord_Reject,
            Sogou_KeyWord_Pause,
            Sogou_KeyWord_Pending,
            Sogou_KeyWord_Searchinvalid,
            Sogou_KeyWord_Unknown,
            FailRegionNoExist,
            ResFailAccountLogin,
            NetworkNone,
            Res_Pause,
            Res_Exmaine,
            Res_Rejecte,
            Res_Unknow,
            GroupPauseStatus,
            CariliouError,
            PauseOK,
            CancelOK,
            Sucess,
            TaskNew,
            RankOnline,
            QuotedPricePeriod,
            OffLinePeriod,
            NetFailure,
            RankOffLine,
            UserOffline,
            TriggeredDeletion,
            SvnCheck,
            error,
            working,
            pause,
            Account_NoBalance,
            GetAdPostionErrorAccount,
            NetWorkException,
            Verify_Pause,
            Verify_Pending,
            Verify_Reject,
            VerifyError,
            eAccountInforWrong,
            ePlan_Stop,
            ePlan_Pause,
            eGroup_Pause,
            eGroup_PlanStop,
            ePlace_OfflineOr_NamingWrong,
            eError,
            eKeyword_PriceIllegal,
            AccountFreeze,
            ServerUrlOutTime,
            ServerRejected,
            ServerPause,
            ServerPending,
            OnlineStatus,
            FunctionException,
            PlanIDException,
            ERROR_OverTogetherRankPrice,
            ERROR_OverBidPrice,
            QH360_Complete_Area_Info_Error,
            QH360_Complete_CookieInvalid,
            QH360_Complete_KeywordStatus_WebException,
            QH360_Complete_KeywordStatus_Pause,
            QH360_Complete_KeywordStatus_PCPending,
            QH360_Complete_KeywordStatus_PCReject,
            恶意点击,
            异常,
            Normal,
            AccountLogin,
            Running,
            BiddingPause,
            BadWordComplete,
            PrivateBreak,
            Break,
            TargetComplete,
            PriceDelay,
            KeywordNotFound,
            KeywordNotMonitor,
            ExpertNotSet,
            Again,
            Unknown,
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
            AccountGetInterface,
            Campaign_Fail,
            Campaign_pause,
            AdGroup_GetPrice,
            AdGroup_Pause,
            AdGroup_OffLine,
            Keyword_StatusJiaoLI,
            Keyword_StatusDaiShenHe,
            账户余额为零,
            Enable,

            /// <summary>
            /// The names the 360 (QH360_Complete_Ok) and Sogou (Success, eSuccess) instances give
            /// Succeed: the same value.
            /// </summary>
            QH360_Complete_Ok = Succeed,
            Success = Succeed,
            eSuccess = Succeed
        }

        /// <summary>
        /// Area of the result page an ad shows in; None is not shown.
        /// </summary>
        public enum EPostionType
        {
            None,
            Top,
            Left,
            Right,
            Down,
            NoPostion,
            查看中,
            OutPutNum,
            Front,
            HandRun,
            NotShow,
            Invalid,
            position0,
            Back,
            UnKnow,
            无位置,
            PhoneFirst,
            异常,
            MoreThanFive,
            RightSide,
            无展现,
            首位,
            前3,
            非首页,
            FirstPage,
            AthwartLeft,
            AthwartLeft_B,
            Other,
            unKnown30,
            right20,
            左侧,
            右侧,
            徘徊中,
            左位,
            右位,
            头部,
            尾部,
            HeadPosition,
            LastPosition,
            Null,
            Failing,
            Unknown,
            Unknow,
            IsDisplayed40,
            搜索结果区域,
            _40,
            _30,
            FirstItem,
            BeginbuyedItem,
            LeftOrRight,
            left10,
            TKH,
            PCLeft,
            Mobile,
            PCCustomer,
            BaiduSMS,
            MobileAssistantSMS,
            HFKUrl,
            ActionReport,
            ChangeAD,
            Sincere,
            Up,
            手机推广,
            通用推广
        }

        /// <summary>
        /// Device a keyword is bid for.
        /// </summary>
        public enum EDeviceType
        {
            None,
            // One PC and one mobile device under the several names the parts set and test. The other
            // names follow PC and Mobile, so those keep their ToString (the text grids, exports and
            // logs show); the names below keep their numbers.
            PC, Pc = PC, PCDevice = PC, DeviceType_PC = PC, EPC = PC, Computer = PC,
            Mobile, MB = Mobile, MobileDevice = Mobile, MOBILE = Mobile, Wireless = Mobile, mobile = Mobile,
            All,
            Default = 7,
            PCAndPhone = 10,
            UnKnown,
            XM,
            Null,
            Pc_And_Mobile,
            _PCMobile = 16,
            Unknown = 18
        }

        /// <summary>
        /// How a bid task is run: once, in a loop, or by time intervals.
        /// </summary>
        public enum EBiddingWays
        {
            None,
            Once,
            Loop,
            TimeInterval,
            逐词出价,
            分时出价,
            逐词移动出价,
            分时移动出价,
            循环出价,
            PC,
            Time,
            Reducing_Price_CTR,
            WayTime,
            BachTimingPause,
            OutDate,
            Product,
            循环点击,
            单次出价,
            调整一次,
            SearchScreen_mobile,
            InboxPosition_mobile,
            AutoBidTask,
            无,
            OnceTime,
            LoopTime,
            SmartPrice,
            Default,
            WorkDay,
            Pricecompetition,
            DoNotProcess,
            RaiseCount,
            FixedPrice,
            RandomCount,
            BindingKeywordDimension,
            Normal,
            StepPrice,
            Comprehensive,
            Fixed,
            SearchScreen,
            InboxPosition,
            OnceBidTask,
            AutoBidPC,
            PC排名优先,
            PC价格优先,
            Mobile_Price,
            Mobile_Rank,
            Rank,
            RankTop,
            MobileRank,
            MobileRankTop,
            实时竞价模拟_精准抢位,
            自动暂停恢复,
            Sharp_Stepped,
            Custom_Common_Rule,
            分时调价,
            定时出价,
            Hour,
            STARTPRICE,
            NORMAL,
            Manual,
            NotSetValue,
            ProjectTask,
            WayChannel,
            WaySchedule,
            NoEnable,
            Expand,
            KeepTop,
            KeepRank,
            MinBidPrice,
            Relative,
            Absolute,
            NotUsed,
            Unknown,
            SameAsWindow,
            SameAsWidget,
            SameAsWebsite,
            CrossRegion,
            EveryWayRank,
            Match,
            KeywordType,
            PPC_Automatic_Quarters,
            ManualPrice,
            FollowRank,
            Pilian,
            立即下线,
            prepare,
            seve,
            website,
            websiteprepare,
            点击,
            花费,
            Move,
            PC_And_Move
        }

        /// <summary>
        /// What is done when the price reaches a limit.
        /// </summary>
        public enum EFixedBidType
        {
            Fixed,
            Stable,
            FBP,
            RPP,
            NotUsed,
            PositonBid,
            Percentage,
            UseDefaultRule,
            FixPriceAllMatch
        }

        /// <summary>
        /// How the region of a bid is chosen.
        /// </summary>
        public enum ERegionType
        {
            Default,
            RegionValue,
            ExcludeRegion,
            指定城市,
            All,
            全部地区,
            RegionSetting,
            Fixed,
            BidRegion,
            生效,
            custom,
            NationWide,
            Unlimited,
            Platform,
            City,
            Province,
            SpecificArea
        }

        /// <summary>
        /// Run state of bidding.
        /// </summary>
        public enum EBiddingPause
        {
            Pause,
            Start,
            Stop,
            None,
            Open,
            Close,
            Running,
            开启,
            Default,
            等待中,
            KeywordPause,
            Null,
            OpenBidding,
            Normal,
            EffectiveTime,
            EffectiveRank,
            正在启动,
            Bidding,
            Resume,
            删除,
            超词模式不能暂停,
            用户手动取消,
            用户手动,
            Paused,
            True,
            KeywordBegin,
            正常出价,
            中断出价,
            Unknown,
            Cancel,
            Unknow,
            正在暂停,
            启用,
            暂停,
            恢复任务,
            暂停任务
        }

        /// <summary>
        /// Which side wins when settings disagree.
        /// </summary>
        public enum EPriority
        {
            Min,
            PC,
            Mobile,
            LocalBest,
            First,
            None
        }

        /// <summary>
        /// Kind of target of a bid rule.
        /// </summary>
        public enum EBiddingRulesType
        {
            None,
            LeftScopeBidding,
            RightScopeBidding,
            ActivateKeyword,
            LEFTANDSEARCH,
            LEFTANDSEARCH_SPACE,
            RIGHT,
            RIGHT_SPACE,
            BidLeft,
            BidLeftMobile,
            BidRight,
            BidRightMobile,
            TopPosition,
            RankRange,
            RankRangeIntoMinPrice,
            RankOfficial,
            RankOfficialRange,
            SameRank,
            SameInRank,
            BelowRank,
            BelowInRank,
            DepressPrice,
            Line,
            Rank6,
            指定范围_左侧,
            保持固定排名_左侧,
            指定范围_右侧,
            保持固定排名_右侧,
            搜索控制_固定位置,
            搜索控制_浮动位置,
            侧栏控制_固定位置,
            侧栏控制_浮动位置,
            MONITORING,
            BidBase,
            Only,
            BudgetDistri,
            DepressRank,
            AddRank,
            AllLowPrice,
            AppointRank,
            FirstHalf,
            AfterSecondLine,
            Default,
            Exact,
            Segmentation,
            Exact_AFS,
            Segmentation_AFS,
            RankAbove,
            RankOfficialRangeRival,
            RankBid,
            RankRangeBid,
            AllRank,
            AdSpaceBg,
            首页最低出价,
            左侧第XX位最低出价,
            左侧XX到YY间位置最低出价,
            右侧第XX位最低出价,
            右侧XX到YY间位置最低出价,
            锁一万一最低出价,
            指定出价,
            指定排名,
            排名控制,
            首位首页_展示至搜索首条,
            NONE,
            Price,
            Pc_ControlRightSide,
            Pc_ControlRightSide_PlusCount,
            F_ControlRightSide,
            F_ControlRightSide_PlusCount
        }

        /// <summary>
        /// What a rule does when its target cannot be reached.
        /// </summary>
        public enum EBiddingRulesStrategy
        {
            NotUsed,
            OptimalRanking,
            Pc,
            Mon,
            Mobile,
            Duilian,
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
            排名区间,
            RecoveryPrice,
            InAndOut_Medium,
            StopBidding,
            SetPrice,
            DownAdd,
            Restore
        }

        /// <summary>
        /// Bidding of the keywords of a company url group.
        /// </summary>
        public enum ECmpGroupBidType
        {
            OnlyBidGroup,
            FilterGroup,
            CostBeyondLimit,
            PowerBeyondLimit,
            SmartClick
        }

        /// <summary>
        /// Kind of account.
        /// </summary>
        public enum EAccountType
        {
            Account,
            Enable,
            线上账户,
            NormalAccount,
            Sougou,
            百度,
            AddAccount,
            Speedbid
        }

        /// <summary>
        /// Bidding state of a keyword.
        /// </summary>
        public enum EBiddingStatus
        {
            Wait,
            Bidding,
            Online,
            None,
            Idle,
            Done,
            Finish,
            bidingWay,
            Start,
            End,
            AdladPause,
            Locked,
            BiddingError,
            BiddingSucceed,
            BiddingFailed,
            开启调价,
            Success,
            ToPause,
            Pause,
            CrawlingRanking,
            Available,
            EffData,
            LimitedFlow,
            AuditPending,
            Default,
            Offline,
            出价中,
            biding,
            none,
            BaiduPause,
            ProgramPause,
            Running,
            Complete,
            CompleteMaxBidErr,
            关闭通道,
            Completed
        }

        /// <summary>
        /// Source and pace of price estimates.
        /// </summary>
        public enum EEnableEstimate
        {
            Default,
            EconomyPriority,
            AvgPriority,
            FastPriority,
            Local,
            API,
            LocalAndAPI,
            启用,
            是,
            Preview,
            Normal,
            Disable,
            不启用,
            否
        }

        /// <summary>
        /// How the final price is raised above the price that reached the target.
        /// </summary>
        public enum EVirtualType
        {
            None,
            Fixation,
            Scale,
            NoVirtual,
            VirtualPrice,
            VirtualRate,
            固定虚高,
            比例虚高,
            NoSet,
            Price,
            Percent,
            FixedMoney,
            ScaleMoney,
            SelfAssign
        }

        /// <summary>
        /// How the maximum price is given.
        /// </summary>
        public enum EMaxBidType
        {
            Percent
        }

        /// <summary>
        /// Region of a bid.
        /// </summary>
        public enum ERegion
        {
            Unlimited
        }

        /// <summary>
        /// Kind of rank a rule aims at.
        /// </summary>
        public enum ERankTypeState
        {
            Cpc,
            Cpm,
            TraditionnalBidRankTargetRule,
            Automatic
        }

        /// <summary>
        /// Which device price the mobile ratio is taken from.
        /// </summary>
        public enum EPriceRatioType
        {
            Value,
            PCRatio,
            ePCPriceRatio
        }

        /// <summary>
        /// Why a bid task was paused or cancelled.
        /// </summary>
        public enum EPasueType
        {
            Normal,
            AutoPause_0,
            HandPause_1,
            PauseCancleRecover,
            PauseCancleRestore,
            CancleTask,
            CancleKeyword,
            CancelBidding,
            PauseActive,
            pause,
            OnlyPause,
            ClearQueue,
            offline,
            Refresh,
            PauseOnlyBid
        }

        /// <summary>
        /// State of the bid manager's start pass: idle, starting tasks, or letting queued tasks in.
        /// </summary>
        public enum ETaskStartState
        {
            None,
            Execute,
            Permit
        }

        /// <summary>
        /// Device of a bid.
        /// </summary>
        public enum EBiddingDevice
        {
            None
        }
    }
}

namespace Pro.Bidding.Enum
{
    /// <summary>
    /// Use of a remembered result (price and position) of an earlier run of the keyword.
    /// </summary>
    public enum EBidMemory
    {
        Ignore,
        OPEN_KEYWORD,
        OPEN_TASK,
        CLOSE,
        Used,
        Usered,
        NotUsered,
        NotPacHasMemory,
        MemoryLow2,
        BreakLimitProtect,
        BreakLimitPrice
    }
}

namespace Pro.Bidding.Enum
{
    /// <summary>
    /// Product folder of a bidding client's data (ManagerFile.SetEproductType): the folder takes the
    /// member's name. PsouthKeywordTool is the folder an older 360 client kept its data in,
    /// PCBidManager the one an older Shenma client kept its data in.
    /// </summary>
    public enum EFileProductType
    {
        Sougou,
        PsouthKeywordTool,
        PCBidManager
    }
}
