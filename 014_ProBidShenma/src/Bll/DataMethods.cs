/*
 * Maps feed SDK records for accounts, groups, plans, ideas and keywords into local bid models, and
 * writes or deletes them in a per-account store. Every method builds the same DBKey from the
 * account id and returns 0 when the store call succeeds and -1 when it fails. The class keeps one
 * piece of state, a cache of plan default regions. DeletePlanEvent fills that cache before it
 * deletes plans. The GroupInfo ListEvent then takes the cache, so plans written again after a
 * delete keep their stored DefaultRegion. When there is no cache, ListEvent reads the defaults
 * from the store for the incoming ids.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;
using Jw.Common;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;

namespace Pro.BidShenma.Bll
{
    /// <summary>
    /// The region cache is an instance field, so deletes and later plan updates must go through the
    /// same instance for cached defaults to carry over.
    /// </summary>
    public class DataMethods
    {
        #region 变量

        /// <summary>
        /// 保存计划默认地域
        /// </summary>
        ConcurrentDictionary<long, Dictionary<long, string>> planDefaultRegions;

        #endregion


        #region 构造方法

        /// <summary>
        /// 构造方法
        /// </summary>
        public DataMethods()
        {
            // Keyed by account id, and each value maps a plan id to its stored DefaultRegion.
            // DeletePlanEvent writes the whole map and the plan ListEvent removes it, so each
            // snapshot is used at most once.
            planDefaultRegions = new ConcurrentDictionary<long, Dictionary<long, string>>();
        }

        #endregion


        #region 基础信息更新

        /// <summary>
        /// 更新账户基础数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int InfoEvent(Jw.SDK.Auth auth, Jw.SDK.Feed.Huichuan.Model.AccountInfo[] datas)
        {
            // Each method targets store type 日志账号, keyed by the account id, so rows for different
            // accounts are kept apart.
            DBKey dbKey = new DBKey() { Type = DBType.日志账号, Key = auth.AccountId.ToString() };

            // Only the first record in datas is written; any later entries are ignored.
            var data = datas.FirstOrDefault();

            if (Pro.BidShenma.Bll.BidData.BAccountBase.InsertBySplicing(dbKey, new List<Model.BidData.MAccount>()
            {
                new Model.BidData.MAccount()
                {
                    // Null numeric fields become 0 through GetValueOrDefault, while UserName and
                    // SiteUrl are passed through as given.
                    AccountID=data.AccountId.GetValueOrDefault(),
                    AccountName=data.UserName,
                    Balance=data.Balance.GetValueOrDefault(),
                    Budget=data.Budget.GetValueOrDefault(),
                    domains=data.SiteUrl
                }
            }))
            {
                // 0 means the store reported success and -1 means it reported failure; every event
                // method here follows this convention.
                return 0;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// 更新计划数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ListEvent(Jw.SDK.Auth auth, params Jw.SDK.Feed.Huichuan.Model.GroupInfo[] datas)
        {
            // Groups whose DeliveryMode is not 均匀投放 are dropped first. If none remain, the method
            // returns 0 without reading or writing the store.
            datas = Array.FindAll(datas, data => data.DeliveryMode == Jw.SDK.Feed.Huichuan.EDeliveryMode.均匀投放);

            if (datas.Length == 0) return 0;


            DBKey dbKey = new DBKey() { Type = DBType.日志账号, Key = auth.AccountId.ToString() };

            Dictionary<long, string> planDefaultRegionDic;
            // TryRemove both takes the snapshot left by DeletePlanEvent and clears it, so the next
            // plan update for this account falls back to reading the store.
            if (!planDefaultRegions.TryRemove(auth.AccountId, out planDefaultRegionDic) || planDefaultRegionDic == null)
            {
                planDefaultRegionDic = new Dictionary<long, string>();

                // Without a snapshot, only the PlanId and DefaultRegion columns are read, for the
                // incoming group ids, so existing plans keep their default region when they are
                // written again.
                var sdatas = BidData.BPlan.GetListByPlanIds(dbKey, datas.Select(data => data.GroupId.GetValueOrDefault()).ToList()
                    , Model.BidData.ColumnName.EPlan.PlanId,
                    Model.BidData.ColumnName.EPlan.DefaultRegion
                    );

                if (sdatas != null && sdatas.Count > 0)
                {
                    foreach (var item in sdatas)
                    {
                        // The indexer is used, so a duplicate PlanId keeps the last row instead of
                        // throwing.
                        planDefaultRegionDic[item.PlanId] = item.DefaultRegion;
                    }
                }
            }

            // Each SDK group becomes a plan row, and a null GroupId becomes plan 0. Regions is
            // serialized to JSON, with only AllRegionCode when the group targets 全部地区.
            // DefaultRegion takes the cached or stored value if one exists. Otherwise it is
            // computed: for 全部地区 the helper receives null and returns the default code.
            if (Pro.BidShenma.Bll.BidData.BPlanBase.InsertBySplicing(dbKey, datas.Select(data => new Model.BidData.MPlan()
            {
                AccountID = auth.AccountId,
                PlanId = data.GroupId.GetValueOrDefault(),
                PlanName = data.GroupName,
                Budget = data.Budget.GetValueOrDefault(),
                Pause = (data.Pause.GetValueOrDefault()) ? 1 : 0,
                Regions = Pro.Common.MyJson.SerializeObject(data.AllRegion == Jw.SDK.Feed.Huichuan.ERegionType.全部地区 ? new[] { Pro.BidShenma.Common.RegionManagerSHC.AllRegionCode } : data.Regions),
                DefaultRegion = (planDefaultRegionDic.TryGetValue(data.GroupId.GetValueOrDefault(), out string defaultRegion) ? defaultRegion : (
                GetDefaultRegionCode(data.AllRegion == Jw.SDK.Feed.Huichuan.ERegionType.全部地区 ? null : data.Regions).ToString()
                ))
            }).ToList()))
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// 更新分组数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ListEvent(Jw.SDK.Auth auth, params Jw.SDK.Feed.Huichuan.Model.PlanInfo[] datas)
        {
            // The SDK PlanId is stored as GroupID and the SDK GroupId as PlanID, matching the plan
            // rows written by the GroupInfo overload.
            DBKey dbKey = new DBKey() { Type = DBType.日志账号, Key = auth.AccountId.ToString() };

            if (Pro.BidShenma.Bll.BidData.BGroupBase.InsertBySplicing(dbKey, datas.Select(data => new Pro.BidShenma.Model.BidData.MGroup()
            {
                PlanID = data.GroupId.GetValueOrDefault(),
                GroupID = data.PlanId.GetValueOrDefault(),
                GroupName = data.PlanName,
                Pause = (data.Paused.GetValueOrDefault()) ? 1 : 0
            }).ToList()))
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// 更新创意数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ListEvent(Jw.SDK.Auth auth, params Jw.SDK.Feed.Huichuan.Model.IdeaInfo[] datas)
        {
            DBKey dbKey = new DBKey() { Type = DBType.日志账号, Key = auth.AccountId.ToString() };
            // Mobile and desktop columns share one source each: Content.ShowUrl fills both show
            // URLs and Content.TargetUrl fills both visit URLs.
            if (Pro.BidShenma.Bll.BidData.BIdeaBase.InsertBySplicing(dbKey,
                datas.Select(data => new Pro.BidShenma.Model.BidData.MIdea()
                {
                    PlanID = data.GroupId.GetValueOrDefault(),
                    GroupID = data.PlanId.GetValueOrDefault(),
                    IdeaID = data.IdeaId.GetValueOrDefault(),
                    Title = data.Content.Title,
                    MobileShowUrl = data.Content.ShowUrl,
                    Description1 = data.Content.Description,
                    Description2 = data.Content.Desctext,
                    Pause = (data.Paused.GetValueOrDefault()) ? 1 : 0,
                    ShowUrl = data.Content.ShowUrl,
                    VisitUrl = data.Content.TargetUrl,
                    MobileVisitUrl = data.Content.TargetUrl
                }).ToList()))
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// 更新关键词数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ListEvent(Jw.SDK.Auth auth, params Jw.SDK.Feed.Huichuan.Model.KeywordInfo[] datas)
        {
            // The user name is read once and copied into every keyword row.
            var aName = auth.GetUserName();
            DBKey dbKey = new DBKey() { Type = DBType.日志账号, Key = auth.AccountId.ToString() };
            // Keyword rows use InsertOrReplace, so a row with an existing keyword id is
            // overwritten. Status 1 becomes Auditing, 2 becomes Reject and 7 becomes Effective;
            // any other value, including null read as 0, becomes Pause. KeywordLength counts bytes
            // in Encoding.Default rather than characters.
            if (Pro.BidShenma.Bll.BidData.BBidKeywordBase.InsertBySplicing(dbKey,
                datas.Select(data => new Model.BidData.MBidKeyword()
                {
                    AccountID = auth.AccountId,
                    AccountName = aName,
                    PlanID = data.GroupId.GetValueOrDefault(),
                    GroupID = data.PlanId.GetValueOrDefault(),
                    KeywordID = data.KeywordId.GetValueOrDefault(),
                    Keyword = data.Keyword,
                    Visiturl = data.DestinationUrl,
                    Pause = (Pro.Model.Enum.ShenmaEnum.PauseStatus)((data.Pause.GetValueOrDefault()) ? 1 : 0),
                    OnlineStatus = (data.Status.GetValueOrDefault() == 1 ? Pro.Model.Enum.ShenmaEnum.OnlineStatus.Shenma_KeyWord_Auditing :
                    data.Status.GetValueOrDefault() == 2 ? Pro.Model.Enum.ShenmaEnum.OnlineStatus.Shenma_KeyWord_Reject :
                    data.Status.GetValueOrDefault() == 7 ? Pro.Model.Enum.ShenmaEnum.OnlineStatus.Shenma_KeyWord_Effective : Pro.Model.Enum.ShenmaEnum.OnlineStatus.Shenma_KeyWord_Pause
                    ),
                    MobileVisiturl = data.DestinationUrl,
                    MobileQuality = data.ShowQ.GetValueOrDefault(),
                    PCQuality = data.ShowQ.GetValueOrDefault(),
                    MobilePrice = data.Price.GetValueOrDefault(),
                    InitMobilePrice = data.Price.GetValueOrDefault(),
                    KeywordLength = Encoding.Default.GetByteCount(data.Keyword),
                    MatchType = (Pro.Model.Enum.ShenmaEnum.MatchType)data.MatchType.GetValueOrDefault()
                }).ToList(), EInsertPattern.InsertOrReplace))
            {
                // Rules are written only after the keyword insert succeeds, with one defaulted
                // rule per keyword. They use plain Insert, unlike the keyword rows, and the result
                // of this insert decides the return value.
                return BidShenma.Bll.BidData.BBidKeywordRulesBase.InsertBySplicing(dbKey,
                    datas.Select(data =>
                    {
                        var rule = new Model.BidData.MBidKeywordRules();
                        // SetDefault runs before CreateTime and KeyWordID are set, so the defaults
                        // cannot overwrite them.
                        rule.SetDefault();
                        rule.CreateTime = DateTime.Now;
                        rule.KeyWordID = data.KeywordId.GetValueOrDefault();
                        return rule;
                    }).ToList(), EInsertPattern.Insert) ? 0 : -1;
            }
            else
            {
                return -1;
            }
        }
        #endregion

        #region 基础信息删除


        /// <summary>
        /// 删除计划数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int DeletePlanEvent(Jw.SDK.Auth auth, params long[] datas)
        {
            DBKey dbKey = new DBKey() { Type = DBType.日志账号, Key = auth.AccountId.ToString() };

            // Before any delete, the PlanId and DefaultRegion of every plan in the account are
            // read, whichever ids were passed, and cached for the next plan ListEvent.
            var list = BidData.BPlanBase.GetList(dbKey, null, null, null, null, Model.BidData.ColumnName.EPlan.PlanId, Model.BidData.ColumnName.EPlan.DefaultRegion);
            Dictionary<long, string> planDefaultRegionDic = new Dictionary<long, string>();
            foreach (var item in list)
            {
                planDefaultRegionDic[item.PlanId] = item.DefaultRegion;
            }
            // The indexer replaces any earlier snapshot for the account that was never consumed.
            planDefaultRegions[auth.AccountId] = planDefaultRegionDic;


            // A filter is built only when ids are given; otherwise sqlWheres stays null and is
            // passed to Delete as is.
            List<SqlWhere> sqlWheres = null;
            if (datas != null && datas.Length > 0)
            {
                sqlWheres = new List<SqlWhere>()
                {
                    new SqlWhere()
                    {
                        // This is a single IN condition on PlanId; for example, ids {5, 9} match
                        // the rows whose PlanId is 5 or 9.
                        ColumnName=Model.BidData.ColumnName.EPlan.PlanId.ToString(),
                        Connection=ConnectionSign.And,
                        Search=SearchSign.In,
                        Value=datas
                    }
                };
            }

            if (Pro.BidShenma.Bll.BidData.BPlanBase.Delete(dbKey, sqlWheres))
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// 删除分组
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int DeleteGroupEvent(Jw.SDK.Auth auth, params long[] datas)
        {
            List<SqlWhere> sqlWheres = null;
            if (datas != null && datas.Length > 0)
            {
                sqlWheres = new List<SqlWhere>()
                {
                    new SqlWhere()
                    {
                        // Built the same way as the plan filter but on GroupID; the region cache
                        // is not touched here.
                        ColumnName=Model.BidData.ColumnName.EGroup.GroupID.ToString(),
                        Connection=ConnectionSign.And,
                        Search=SearchSign.In,
                        Value=datas
                    }
                };
            }

            DBKey dbKey = new DBKey() { Type = DBType.日志账号, Key = auth.AccountId.ToString() };
            if (Pro.BidShenma.Bll.BidData.BGroupBase.Delete(dbKey, sqlWheres))
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// 删除创意
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int DeleteIdeaEvent(Jw.SDK.Auth auth, params long[] datas)
        {
            List<SqlWhere> sqlWheres = null;
            if (datas != null && datas.Length > 0)
            {
                sqlWheres = new List<SqlWhere>()
                {
                    new SqlWhere()
                    {
                        // Same IN filter pattern, applied to IdeaID.
                        ColumnName=Model.BidData.ColumnName.EIdea.IdeaID.ToString(),
                        Connection=ConnectionSign.And,
                        Search=SearchSign.In,
                        Value=datas
                    }
                };
            }
            DBKey dbKey = new DBKey() { Type = DBType.日志账号, Key = auth.AccountId.ToString() };
            if (Pro.BidShenma.Bll.BidData.BIdeaBase.Delete(dbKey, sqlWheres))
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// 删除关键词
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int DeleteKeywordEvent(Jw.SDK.Auth auth, params long[] datas)
        {
            List<SqlWhere> sqlWheres = null;
            if (datas != null && datas.Length > 0)
            {
                sqlWheres = new List<SqlWhere>()
                {
                    new SqlWhere()
                    {
                        // Same IN filter pattern, applied to KeywordID in the keyword table.
                        ColumnName=Model.BidData.ColumnName.EBidKeyword.KeywordID.ToString(),
                        Connection=ConnectionSign.And,
                        Search=SearchSign.In,
                        Value=datas
                    }
                };
            }

            DBKey dbKey = new DBKey() { Type = DBType.日志账号, Key = auth.AccountId.ToString() };
            //删除了关键词没有删除对应的 关键词规则表
            if (Pro.BidShenma.Bll.BidData.BBidKeywordBase.Delete(dbKey, sqlWheres))
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }

        #endregion

        #region 通用方法
        /// <summary>
        /// 获取默认地域：地域为空或包含0、1时取默认地域编码，否则取第一个地域；
        /// 若该地域为省级，则取其下第一个城市
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        int GetDefaultRegionCode(int[] c)
        {
            // -1 is overwritten on every path below, so it is never returned unchanged.
            int regionCode = -1;
            if (c == null || c.Length == 0) regionCode = Common.RegionManagerSHC.DefaultRegionCode;
            else
            {
                // If 0 or 1 appears anywhere in the list, the default code is used. Otherwise only
                // the first entry counts; for example, {12, 34} picks 12.
                if (Array.Exists(c, region => region == 0 || region == 1)) regionCode = Common.RegionManagerSHC.DefaultRegionCode;
                else regionCode = c[0];
            }
            // A code whose region has arealevel 0 is replaced by the first city that
            // GetCityRegions returns. With no cities, the chosen code stays.
            if (Common.RegionManagerSHC.GetRegionItemByCode(regionCode).arealevel == 0)
            {
                var citys = Common.RegionManagerSHC.GetCityRegions(regionCode);
                // The ?? keeps the current code if the first city entry is null.
                if (citys != null && citys.Count > 0) regionCode = citys.FirstOrDefault()?.areacode ?? regionCode;
            }
            // ListEvent stores this value, converted with ToString, as the plan's DefaultRegion
            // when no stored value exists.
            return regionCode;
        }

        #endregion
    }

}
