using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Pro.API.Shenma;
using Pro.API.Shenma.Model;
using Pro.Common;
using Pro.Log;
using Pro.Model;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using Pro.ProjectInterfaces;
using ResultStatus = Pro.API.Shenma.MyEnum.ResultStatus;

namespace Pro.Bll.Shenma
{
    /// <summary>
    /// Reports one step of a download: the platform's answer (for a failure) and the step's progress.
    /// </summary>
    public delegate void AsyncDownCallbackMethod(Result header, AsyncDownEventArgs args);

    /// <summary>
    /// Progress of a download step: which step, its state and its data (a count, a time or a message).
    /// </summary>
    public class AsyncDownEventArgs : EventArgs
    {
        public EnumProgressType ProgressType { get; set; }
        public EnumState State { get; set; }
        public object Data { get; set; }
    }

    /// <summary>
    /// State of a download step.
    /// </summary>
    public enum EnumState
    {
        Download,
        Downloading,
        Completed,
        Failed,
        Notfound
    }

    /// <summary>
    /// Step of an account download.
    /// </summary>
    public enum EnumProgressType
    {
        AccountFailPart,
        AccountRequest,
        AccountRequestFile,
        AccountDownloadFile,
        AccountDataLnTo,
        DeductPlanData,
        SaveAccountData,
        SavePlanData,
        SaveUnitData,
        SaveWordData,
        SaveIdeaData,
        SaveSublinkData,
        SaveMobileType,
        SaveAppData,
        SaveAppTopData,
        SavePictorialTopData,
        SavePictorialDubboneData,
        SaveGoldenAreaDara,
        SaveHotspotData,
        SaveBannerData,
        DownLoadKeywordDeviceType,
        DownKeywordStatus,
        DownIdeaStatus,
        SaveKeywordStatus,
        SaveIdeaStatus,
        DataLoading
    }

    /// <summary>
    /// What the signed-in user may use of the Shenma editor.
    /// </summary>
    public static class ShenmaValidate
    {
        /// <summary>Whether the advanced creatives (app, picture-text ...) are shown.</summary>
        public static bool IsShowAdv = true;
    }

    /// <summary>
    /// The common side of the downloads: the account's sign-in, its database and the progress callback.
    /// </summary>
    public abstract class ShenmaDownBase
    {
        protected ShenmaDownBase(ISettingItem user)
        {
            User = user;
            Key = new DBKey { Type = DBType.Shenma, Key = user == null ? "" : user.AccountID };
            Header = new ShenmaAuthHeader(MyConvert.ToLong(user == null ? null : user.AccountID),
                user == null ? null : (string.IsNullOrEmpty(user.LoginName) ? user.AccountName : user.LoginName),
                user == null ? null : user.AccountPassword, user == null ? null : user.AccessToken);
        }

        public ISettingItem User { get; private set; }
        public DBKey Key { get; private set; }
        protected ShenmaAuthHeader Header { get; private set; }

        public event AsyncDownCallbackMethod AsyncDownCallback;

        protected void Report(EnumProgressType type, EnumState state, object data = null, Result header = null)
        {
            AsyncDownCallbackMethod handler = AsyncDownCallback;
            if (handler != null) handler(header, new AsyncDownEventArgs { ProgressType = type, State = state, Data = data });
        }

        protected static bool Ok(Result r)
        {
            return r != null && r.Status == ResultStatus.SUCCESS;
        }

        /// <summary>
        /// Stores platform rows: a row whose platform id is held locally keeps its uuid, others
        /// get a new one; all become unchanged (Tag Default).
        /// </summary>
        protected static void Save<TView, TColumn>(DBKey key, List<TView> rows, string idColumn, EnumProgressType step, Action<EnumProgressType, EnumState, object> report)
            where TView : class, new() where TColumn : struct
        {
            report(step, EnumState.Download, null);
            var table = BShenmaGrid<TView, TColumn>.Table(key);
            string keyColumn = ShenmaTables.KeyOf(typeof(TView));
            PropertyInfo keyProp = ShenmaTables.Prop(typeof(TView), keyColumn);
            PropertyInfo idProp = typeof(TView).GetProperty(idColumn);
            Dictionary<long, string> held = new Dictionary<long, string>();
            foreach (TView r in table.GetList(null, null))
            {
                long id = MyConvert.ToLong(idProp.GetValue(r, null));
                if (id > 0) held[id] = Convert.ToString(keyProp.GetValue(r, null));
            }
            foreach (TView row in rows)
            {
                string uuid;
                long id = MyConvert.ToLong(idProp.GetValue(row, null));
                keyProp.SetValue(row, held.TryGetValue(id, out uuid) ? uuid : MyTools.NewGuid(), null);
            }
            table.Insert(rows);
            report(step, EnumState.Completed, rows.Count);
        }

        protected static string Join(List<string> words)
        {
            return words == null || words.Count == 0 ? "" : MyJson.SerializeObject(words);
        }

        protected static ShenmaEnum.Status PauseOf(bool? pause)
        {
            return pause == true ? ShenmaEnum.Status.Pasue : ShenmaEnum.Status.enable;
        }
    }

    /// <summary>
    /// Downloads an account from the Shenma platform into the local database: the account,
    /// its plans, groups, keywords, ideas and other materials. Rows of the downloaded plans that
    /// the platform no longer holds are removed when deleteOther is set.
    /// </summary>
    public class BAccountDown : ShenmaDownBase
    {
        /// <summary>Set to 1 to stop the running download.</summary>
        public static int IsCancel;

        public BAccountDown(ISettingItem user) : base(user)
        {
        }

        /// <summary>Whether the whole account is downloaded (else only the given plans).</summary>
        public bool IsDownAll { get; set; }

        public void BeginDownLoadAccount(long[] planIds, bool deleteOther, bool onlyStructure)
        {
            Action<EnumProgressType, EnumState, object> report = (t, s, d) => Report(t, s, d);
            Report(EnumProgressType.AccountRequest, EnumState.Download);
            MAccountInfo info;
            Result r = new AccountService(Header).getAccountInfo(null, out info);
            if (!Ok(r) || info == null)
            {
                Report(EnumProgressType.AccountRequest, EnumState.Failed, null, r);
                return;
            }
            Report(EnumProgressType.AccountRequest, EnumState.Completed);
            if (IsCancel == 1) return;

            VAccount account = BAccount.Table(Key).GetList(null, null).FirstOrDefault() ?? new VAccount { Accountuuid = string.IsNullOrEmpty(User.AccountUuid) ? MyTools.NewGuid() : User.AccountUuid, CreateTime = DateTime.Now };
            account.AccountID = info.userId ?? MyConvert.ToLong(User.AccountID);
            account.AccountName = string.IsNullOrEmpty(User.AccountName) ? info.userName : User.AccountName;
            account.Budget = info.budget ?? 0;
            account.Regions = Join(info.regionTarget);
            // The regions as the rule editors read them (BiddingGetPlanRegions): an empty text is every region.
            account.RegionsBackup = account.Regions;
            account.ExcludeIps = Join(info.excludeIp == null ? null : info.excludeIp.ToList());
            account.domains = info.openDomains == null ? "[]" : MyJson.SerializeObject(info.openDomains);
            account.RegDomain = info.regDomain ?? "";
            account.Tag = ShenmaEnum.OnlineType.Default;
            account.UpdateTime = DateTime.Now;
            Report(EnumProgressType.SaveAccountData, EnumState.Download);
            BAccount.Table(Key).Insert(new[] { account });
            Report(EnumProgressType.SaveAccountData, EnumState.Completed);

            List<MCampaignInfo> campaigns = new List<MCampaignInfo>();
            CampaignService campaignService = new CampaignService(Header);
            r = IsDownAll || planIds == null || planIds.Length == 0 ? campaignService.getAllCampaign(ref campaigns) : campaignService.getCampaignByCampaignId(planIds, ref campaigns);
            if (!Ok(r))
            {
                Report(EnumProgressType.AccountFailPart, EnumState.Failed, null, r);
                return;
            }
            if (campaigns.Count == 0) Report(EnumProgressType.AccountFailPart, EnumState.Notfound);
            long[] campaignIds = campaigns.Where(c => c.campaignId.HasValue).Select(c => c.campaignId.Value).ToArray();

            List<MAdgroupInfo> groups = new List<MAdgroupInfo>();
            new AdgroupService(Header).getAdgroupByCampaignId(campaignIds, ref groups);
            long[] groupIds = groups.Where(g => g.adgroupId.HasValue).Select(g => g.adgroupId.Value).ToArray();
            List<MKeywordInfo> keywords = new List<MKeywordInfo>();
            new KeywordService(Header).getKeywordByAdgroupId(groupIds, ref keywords);
            List<MCreativeInfo> creatives = new List<MCreativeInfo>();
            new CreativeService(Header).getCreativeByAdgroupId(groupIds, ref creatives);
            if (IsCancel == 1) return;

            if (deleteOther)
            {
                Report(EnumProgressType.DeductPlanData, EnumState.Download);
                List<string> gone = BPlan.GetList(Key, null).Where(p => IsDownAll || planIds == null || planIds.Contains(p.PlanId)).Select(p => p.Planuuid).ToList();
                BPlan.PlanDeleteSubset(Key, gone, false);
                BPlan.Table(Key).DeleteByKeys(gone);
                Report(EnumProgressType.DeductPlanData, EnumState.Completed);
            }

            // plans
            Dictionary<long, string> planUuid = new Dictionary<long, string>();
            List<VPlan> plans = campaigns.Select(c => new VPlan
            {
                Accountuuid = account.Accountuuid,
                AccountID = account.AccountID,
                PlanId = c.campaignId ?? 0,
                PlanName = c.campaignName,
                Budget = c.budget ?? 0,
                Regions = Join(c.regionTarget),
                // An empty list takes the account's regions.
                RegionsBackup = MyJson.SerializeObject(c.regionTarget ?? new List<string>()),
                ExcludeIps = Join(c.excludeIp == null ? null : c.excludeIp.ToList()),
                NegativeWords = Join(c.negativeWords),
                ExactNegativeWords = Join(c.exactNegativeWords),
                Schedule = c.schedule ?? "",
                Pause = PauseOf(c.pause),
                PriceRatio = c.priceRatio ?? 0,
                // The mobile rate as downloaded, which 移动出价比例 shows.
                PriceRatioBackup = c.priceRatio ?? 0,
                Tag = ShenmaEnum.OnlineType.Default
            }).ToList();
            foreach (VPlan p in plans) p.RepeatTag = MyTools.GetRepeatTag(p.PlanName);
            Save<VPlan, EPlan>(Key, plans, "PlanId", EnumProgressType.SavePlanData, report);
            foreach (VPlan p in plans) planUuid[p.PlanId] = p.Planuuid;

            // groups
            Dictionary<long, VGroup> groupOf = new Dictionary<long, VGroup>();
            List<VGroup> vgroups = groups.Select(g => new VGroup
            {
                GroupID = g.adgroupId ?? 0,
                PlanID = g.campaignId ?? 0,
                Planuuid = planUuid.ContainsKey(g.campaignId ?? 0) ? planUuid[g.campaignId ?? 0] : null,
                GroupName = g.adgroupName,
                Price = g.maxPrice ?? 0,
                NegativeWords = Join(g.negativeWords),
                ExactNegativeWords = Join(g.exactNegativeWords),
                Pause = PauseOf(g.pause),
                AdPlatformOS = (ShenmaEnum.AdPlatform)(g.adPlatformOS ?? 0),
                Tag = ShenmaEnum.OnlineType.Default
            }).ToList();
            foreach (VGroup g in vgroups) g.RepeatTag = g.GetRepeatTag();
            Save<VGroup, EGroup>(Key, vgroups, "GroupID", EnumProgressType.SaveUnitData, report);
            foreach (VGroup g in vgroups) groupOf[g.GroupID] = g;

            // keywords
            List<VKeyWord> vkeywords = keywords.Where(k => groupOf.ContainsKey(k.adgroupId ?? 0)).Select(k => new VKeyWord
            {
                KeyWordID = k.keywordId ?? 0,
                GroupID = k.adgroupId ?? 0,
                Groupuuid = groupOf[k.adgroupId ?? 0].Groupuuid,
                PlanID = groupOf[k.adgroupId ?? 0].PlanID,
                Planuuid = groupOf[k.adgroupId ?? 0].Planuuid,
                AccountID = account.AccountID,
                KeyWord = k.keyword,
                Price = k.price ?? 0,
                // The online price and match type, as the bidding runner keeps them; a keyword without
                // a price of its own bids at its group's (GroupPrice). The rule editors take these.
                PriceBackup = k.price ?? 0,
                MatchTypeBackup = (ShenmaEnum.MatchType)(k.matchType ?? 0),
                GroupPrice = k.price.HasValue ? 0 : groupOf[k.adgroupId ?? 0].Price,
                Url = k.destinationUrl ?? "",
                MatchType = (ShenmaEnum.MatchType)(k.matchType ?? 0),
                Pause = PauseOf(k.pause),
                Quality = k.quality ?? 0,
                OnlineStatus = ShenmaEnumConvert.ConvertStatusToOnlineStatus(ShenmaEnumConvert.OnlineType.KeyWord, k.status ?? 0),
                Tag = ShenmaEnum.OnlineType.Default
            }).ToList();
            foreach (VKeyWord k in vkeywords) k.RepeatTag = k.GetRepeatTag();
            Save<VKeyWord, EKeyWord>(Key, vkeywords, "KeyWordID", EnumProgressType.SaveWordData, report);

            // ideas
            List<VIdea> videas = creatives.Where(c => groupOf.ContainsKey(c.adgroupId ?? 0)).Select(c => new VIdea
            {
                IdeaID = c.creativeId ?? 0,
                GroupID = c.adgroupId ?? 0,
                Groupuuid = groupOf[c.adgroupId ?? 0].Groupuuid,
                PlanID = groupOf[c.adgroupId ?? 0].PlanID,
                Planuuid = groupOf[c.adgroupId ?? 0].Planuuid,
                Title = c.title,
                Description1 = c.description1,
                VisitUrl = c.destinationUrl,
                ShowUrl = c.displayUrl,
                Pause = PauseOf(c.pause),
                Tag = ShenmaEnum.OnlineType.Default
            }).ToList();
            foreach (VIdea i in videas) i.RepeatTag = i.GetRepeatTag();
            Save<VIdea, EIdea>(Key, videas, "IdeaID", EnumProgressType.SaveIdeaData, report);

            Report(EnumProgressType.DataLoading, EnumState.Download);
            Report(EnumProgressType.DataLoading, EnumState.Completed);
        }
    }
}

namespace Pro.Bll.Shenma.DownQualityStatus
{
    /// <summary>
    /// Downloads the quality and state of an account's keywords into the local database.
    /// </summary>
    public class KeywordQualityStatus : ShenmaDownBase
    {
        public KeywordQualityStatus(ISettingItem user) : base(user)
        {
        }

        /// <summary>Reads the keywords of the plans and writes their quality and state.</summary>
        public void DownLoadStaus10Quality(List<object> planIds)
        {
            Report(EnumProgressType.DownLoadKeywordDeviceType, EnumState.Download);
            List<long> groupIds = BGroup.GetList(Key, null).Where(g => planIds.Select(x => MyConvert.ToLong(x)).Contains(g.PlanID) && g.GroupID > 0).Select(g => g.GroupID).ToList();
            List<MKeywordInfo> keywords = new List<MKeywordInfo>();
            Result r = new KeywordService(Header).getKeywordByAdgroupId(groupIds.ToArray(), ref keywords);
            if (!Ok(r))
            {
                Report(EnumProgressType.DownLoadKeywordDeviceType, EnumState.Failed, null, r);
                return;
            }
            Report(EnumProgressType.DownLoadKeywordDeviceType, EnumState.Completed);
            Report(EnumProgressType.DownKeywordStatus, EnumState.Download);
            Report(EnumProgressType.DownKeywordStatus, EnumState.Completed);
            Report(EnumProgressType.SaveKeywordStatus, EnumState.Download);
            var table = BKeyWord.Table(Key);
            foreach (MKeywordInfo k in keywords)
            {
                List<SqlWhere> where = new List<SqlWhere> { new SqlWhere { ColumnName = EKeyWord.KeyWordID.ToString(), Search = SearchSign.Equal, Value = k.keywordId ?? 0 } };
                table.UpdateColumn(EKeyWord.Quality.ToString(), (long)(k.quality ?? 0), where);
                table.UpdateColumn(EKeyWord.OnlineStatus.ToString(), (long)ShenmaEnumConvert.ConvertStatusToOnlineStatus(ShenmaEnumConvert.OnlineType.KeyWord, k.status ?? 0), where);
            }
            Report(EnumProgressType.SaveKeywordStatus, EnumState.Completed);
        }
    }

    /// <summary>
    /// Downloads the state of an account's ideas into the local database.
    /// </summary>
    public class IdeaStatus : ShenmaDownBase
    {
        public IdeaStatus(ISettingItem user) : base(user)
        {
        }

        public void DownloadIdeaStatus(long[] planIds)
        {
            Report(EnumProgressType.DownIdeaStatus, EnumState.Download);
            List<long> groupIds = BGroup.GetList(Key, null).Where(g => planIds.Contains(g.PlanID) && g.GroupID > 0).Select(g => g.GroupID).ToList();
            List<MCreativeInfo> creatives = new List<MCreativeInfo>();
            Result r = new CreativeService(Header).getCreativeByAdgroupId(groupIds.ToArray(), ref creatives);
            if (!Ok(r))
            {
                Report(EnumProgressType.DownIdeaStatus, EnumState.Failed, null, r);
                return;
            }
            if (creatives.Count == 0) Report(EnumProgressType.DownIdeaStatus, EnumState.Notfound);
            else Report(EnumProgressType.DownIdeaStatus, EnumState.Completed);
            Report(EnumProgressType.SaveIdeaStatus, EnumState.Download);
            var table = BIdea.Table(Key);
            foreach (MCreativeInfo c in creatives)
            {
                List<SqlWhere> where = new List<SqlWhere> { new SqlWhere { ColumnName = EIdea.IdeaID.ToString(), Search = SearchSign.Equal, Value = c.creativeId ?? 0 } };
                table.UpdateColumn(EIdea.OnlineStatus.ToString(), (long)ShenmaEnumConvert.ConvertStatusToOnlineStatus(ShenmaEnumConvert.OnlineType.Idea, c.status ?? 0), where);
            }
            Report(EnumProgressType.SaveIdeaStatus, EnumState.Completed);
            Report(EnumProgressType.DataLoading, EnumState.Download);
            Report(EnumProgressType.DataLoading, EnumState.Completed);
        }
    }
}
