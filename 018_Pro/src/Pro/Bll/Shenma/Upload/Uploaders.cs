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
using static Pro.Model.Enum.BaseEnum;
using ResultStatus = Pro.API.Shenma.MyEnum.ResultStatus;

namespace Pro.Bll.Shenma.Upload
{
    /// <summary>
    /// How many rows one upload call carries, per kind and operation.
    /// </summary>
    public static class ShenmaUploadNum
    {
        public const int KeywordAdd = 100, KeywordUpdate = 100, KeywordDelete = 100;
        public const int IdeaAdd = 50, IdeaUpdate = 50, IdeaDelete = 100;
        public const int SublinkAdd = 50, SublinkUpdate = 50, SublinkDelete = 100;
        public const int PhoneAdd = 50, PhoneUpdate = 50, PhoneDelete = 100;
        public const int APPAdd = 50, APPUpdate = 50, APPDelete = 100;
        public const int AdvanceIdeaAdd = 50, AdvanceIdeaUpdate = 50, AdvanceIdeaDelete = 100;
    }

    /// <summary>
    /// A row the platform refused: which, why (the platform's code and message).
    /// </summary>
    public class UploadFailedArgs : EventArgs
    {
        public ItemType ItemType { get; set; }
        public string ItemName { get; set; }
        public string Itemuuid { get; set; }
        public int ErrCode { get; set; }
        public string Message { get; set; }
        public string ExtenMessage { get; set; }
    }

    /// <summary>
    /// The common side of the uploaders: the account's sign-in, the plans and groups an upload
    /// touched (their tree nodes are refreshed afterwards) and the failure event.
    /// </summary>
    public abstract class UploadParent
    {
        private static readonly object DicLock = new object();

        /// <summary>Groups touched by the uploads (uuid to plan uuid).</summary>
        public static Dictionary<string, string> DicGroupUuid = new Dictionary<string, string>();

        /// <summary>Plans touched by the uploads.</summary>
        public static Dictionary<string, string> DicPlanUuid = new Dictionary<string, string>();

        public static void ClearDic()
        {
            lock (DicLock)
            {
                DicGroupUuid.Clear();
                DicPlanUuid.Clear();
            }
        }

        protected static void Touched(string planuuid, string groupuuid)
        {
            lock (DicLock)
            {
                if (!string.IsNullOrEmpty(planuuid)) DicPlanUuid[planuuid] = "";
                if (!string.IsNullOrEmpty(groupuuid)) DicGroupUuid[groupuuid] = planuuid ?? "";
            }
        }

        protected UploadParent(ISettingItem user)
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

        public event EventHandler<UploadFailedArgs> OnFailed;

        protected void Failed(ItemType type, string name, string uuid, Result result)
        {
            ApiFailure failure = result != null && result.Res != null && result.Res.failures != null ? result.Res.failures.FirstOrDefault() : null;
            EventHandler<UploadFailedArgs> handler = OnFailed;
            if (handler != null)
            {
                handler(this, new UploadFailedArgs
                {
                    ItemType = type,
                    ItemName = name,
                    Itemuuid = uuid,
                    ErrCode = failure == null ? 0 : failure.code,
                    Message = failure == null ? "上传失败" : failure.message
                });
            }
        }

        protected static bool Ok(Result result)
        {
            return result != null && result.Status == ResultStatus.SUCCESS;
        }

        protected static List<string> Words(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return new List<string>();
            string trimmed = text.Trim();
            if (trimmed.StartsWith("["))
            {
                List<string> parsed = MyJson.Deserialize<List<string>>(trimmed);
                if (parsed != null) return parsed;
            }
            return trimmed.Split(new[] { ',', '，', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries).Select(w => w.Trim()).Where(w => w.Length > 0).ToList();
        }

        /// <summary>Writes a new platform id into the child rows of a new plan or group.</summary>
        protected void SetParentId(string parentColumn, string parentUuid, string idColumn, long id)
        {
            List<SqlWhere> where = new List<SqlWhere> { new SqlWhere { ColumnName = parentColumn, Search = SearchSign.Equal, Value = parentUuid } };
            if (parentColumn == "Planuuid") BGroup.Table(Key).UpdateColumn(idColumn, id, where);
            BKeyWord.Table(Key).UpdateColumn(idColumn, id, where);
            BIdea.Table(Key).UpdateColumn(idColumn, id, where);
            BSublink.Table(Key).UpdateColumn(idColumn, id, where);
            BPhone.Table(Key).UpdateColumn(idColumn, id, where);
            BAPP.Table(Key).UpdateColumn(idColumn, id, where);
            BAdvancedAPP.Table(Key).UpdateColumn(idColumn, id, where);
            BAdvancedCss.Table(Key).UpdateColumn(idColumn, id, where);
        }
    }

    /// <summary>
    /// Uploads the local rows of one kind: new rows are added (their platform id is kept),
    /// changed rows updated, deleted rows deleted (and then removed locally). A row the platform
    /// accepts becomes unchanged (Tag Default); a refused row keeps its state, raises OnFailed and
    /// its uuid is returned in the failure list.
    /// </summary>
    public abstract class ShenmaUploader<TView, TColumn, TInfo> : UploadParent where TView : class, new() where TColumn : struct
    {
        protected ShenmaUploader(ISettingItem user) : base(user)
        {
        }

        protected abstract ItemType Kind { get; }
        protected abstract string NameOf(TView row);
        protected abstract long IdOf(TView row);
        protected abstract void SetId(TView row, long id);
        protected abstract TInfo ToInfo(TView row);
        protected abstract long? InfoId(TInfo info);
        protected abstract Result AddCall(List<TInfo> items, ref List<TInfo> added);
        protected abstract Result UpdateCall(List<TInfo> items, ref List<TInfo> updated);
        protected abstract Result DeleteCall(long[] ids);

        protected virtual void AfterAdd(TView row)
        {
        }

        private List<TView> Rows(List<string> uuids)
        {
            return uuids == null || uuids.Count == 0 ? new List<TView>() : BShenmaGrid<TView, TColumn>.GetViewModel(Key, uuids);
        }

        private static string UuidOf(TView row)
        {
            PropertyInfo p = ShenmaTables.Prop(typeof(TView), ShenmaTables.KeyOf(typeof(TView)));
            return p == null ? null : Convert.ToString(p.GetValue(row, null));
        }

        private static void Touch(TView row)
        {
            PropertyInfo plan = typeof(TView).GetProperty("Planuuid");
            PropertyInfo group = typeof(TView).GetProperty("Groupuuid");
            Touched(plan == null ? null : plan.GetValue(row, null) as string, group == null ? null : group.GetValue(row, null) as string);
        }

        private void MarkOnline(TView row)
        {
            PropertyInfo tag = typeof(TView).GetProperty("Tag");
            if (tag != null) tag.SetValue(row, ShenmaEnum.OnlineType.Default, null);
            PropertyInfo state = typeof(TView).GetProperty("LocalState");
            if (state != null && state.PropertyType == typeof(long)) state.SetValue(row, 0L, null);
            BShenmaGrid<TView, TColumn>.Table(Key).Update(new[] { row });
            Touch(row);
        }

        public List<string> Add(List<string> uuids)
        {
            List<string> failed = new List<string>();
            Add(uuids, ref failed);
            return failed;
        }

        public void Add(List<string> uuids, ref List<string> failed)
        {
            if (failed == null) failed = new List<string>();
            foreach (TView row in Rows(uuids))
            {
                List<TInfo> added = new List<TInfo>();
                Result result = Call(() => AddCall(new List<TInfo> { ToInfo(row) }, ref added));
                long? id = Ok(result) && added != null && added.Count > 0 ? InfoId(added[0]) : null;
                if (id.HasValue)
                {
                    SetId(row, id.Value);
                    MarkOnline(row);
                    AfterAdd(row);
                }
                else
                {
                    failed.Add(UuidOf(row));
                    Failed(Kind, NameOf(row), UuidOf(row), result);
                }
            }
        }

        public List<string> Update(List<string> uuids)
        {
            List<string> failed = new List<string>();
            Update(uuids, ref failed);
            return failed;
        }

        public void Update(List<string> uuids, ref List<string> failed)
        {
            if (failed == null) failed = new List<string>();
            foreach (TView row in Rows(uuids))
            {
                UpdateRow(row, failed);
            }
        }

        protected void UpdateRow(TView row, List<string> failed)
        {
            List<TInfo> updated = new List<TInfo>();
            Result result = Call(() => UpdateCall(new List<TInfo> { ToInfo(row) }, ref updated));
            if (Ok(result))
            {
                MarkOnline(row);
            }
            else
            {
                failed.Add(UuidOf(row));
                Failed(Kind, NameOf(row), UuidOf(row), result);
            }
        }

        public List<string> Delete(List<string> uuids)
        {
            List<string> failed = new List<string>();
            Delete(uuids, ref failed);
            return failed;
        }

        public void Delete(List<string> uuids, ref List<string> failed)
        {
            if (failed == null) failed = new List<string>();
            foreach (TView row in Rows(uuids))
            {
                Touch(row);
                long id = IdOf(row);
                Result result = id > 0 ? Call(() => DeleteCall(new[] { id })) : new Result { Status = ResultStatus.SUCCESS };
                if (Ok(result))
                {
                    BShenmaGrid<TView, TColumn>.Table(Key).DeleteByKeys(new[] { UuidOf(row) });
                }
                else
                {
                    failed.Add(UuidOf(row));
                    Failed(Kind, NameOf(row), UuidOf(row), result);
                }
            }
        }

        private static Result Call(Func<Result> call)
        {
            try
            {
                return call();
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error("神马上传失败", ex);
                return new Result { Status = ResultStatus.NetError, Res = new ApiResHeader { failures = new[] { new ApiFailure { code = -1, message = ex.Message } } } };
            }
        }
    }

    public class AccountUploader : UploadParent
    {
        public AccountUploader(ISettingItem user) : base(user)
        {
        }

        /// <summary>Uploads the account's budget, regions and excluded ips.</summary>
        public void Update(VAccount account, ref List<string> failed)
        {
            if (failed == null) failed = new List<string>();
            if (account == null) return;
            MAccountInfo info = new MAccountInfo
            {
                userId = account.AccountID,
                budget = account.Budget,
                regionTarget = Words(account.Regions),
                excludeIp = Words(account.ExcludeIps).ToArray()
            };
            Result result = new AccountService(Header).updateAccountInfo(info);
            if (Ok(result))
            {
                account.Tag = ShenmaEnum.OnlineType.Default;
                account.BudgetTag = account.RegionsTag = account.ExcludeIpsTag = ShenmaEnum.ColumnState.UnChanged;
                BAccount.Table(Key).Update(new[] { account }, "Tag", "BudgetTag", "RegionsTag", "ExcludeIpsTag");
            }
            else
            {
                failed.Add(account.Accountuuid);
                Failed(ItemType.ACCOUNT, account.AccountName, account.Accountuuid, result);
            }
        }
    }

    public class PlanUploader : ShenmaUploader<VPlan, EPlan, MCampaignInfo>
    {
        public PlanUploader(ISettingItem user) : base(user) { }
        protected override ItemType Kind { get { return ItemType.SOLUTION; } }
        protected override string NameOf(VPlan row) { return row.PlanName; }
        protected override long IdOf(VPlan row) { return row.PlanId; }
        protected override void SetId(VPlan row, long id) { row.PlanId = id; }
        protected override long? InfoId(MCampaignInfo info) { return info.campaignId; }

        protected override MCampaignInfo ToInfo(VPlan row)
        {
            return new MCampaignInfo
            {
                campaignId = row.PlanId > 0 ? row.PlanId : (long?)null,
                campaignName = row.PlanName,
                budget = row.Budget,
                // 使用账户推广地域 (the plan editor's mark) is the empty list the platform takes as the account's regions.
                regionTarget = row.Regions == Pro.ProShenma.DisplayConvert.strAccountRegions ? new List<string>() : Words(row.Regions),
                negativeWords = Words(row.NegativeWords),
                exactNegativeWords = Words(row.ExactNegativeWords),
                schedule = row.Schedule,
                pause = row.Pause == ShenmaEnum.Status.Pasue
            };
        }

        protected override Result AddCall(List<MCampaignInfo> items, ref List<MCampaignInfo> added) { return new CampaignService(Header).addCampaign(items, ref added); }
        protected override Result UpdateCall(List<MCampaignInfo> items, ref List<MCampaignInfo> updated) { return new CampaignService(Header).updateCampaign(items, ref updated); }
        protected override Result DeleteCall(long[] ids) { return new CampaignService(Header).deleteCampaign(ids); }
        protected override void AfterAdd(VPlan row) { SetParentId("Planuuid", row.Planuuid, "PlanID", row.PlanId); }
    }

    public class GroupUploader : ShenmaUploader<VGroup, EGroup, MAdgroupInfo>
    {
        public GroupUploader(ISettingItem user) : base(user) { }
        protected override ItemType Kind { get { return ItemType.UNIT; } }
        protected override string NameOf(VGroup row) { return row.GroupName; }
        protected override long IdOf(VGroup row) { return row.GroupID; }
        protected override void SetId(VGroup row, long id) { row.GroupID = id; }
        protected override long? InfoId(MAdgroupInfo info) { return info.adgroupId; }

        protected override MAdgroupInfo ToInfo(VGroup row)
        {
            return new MAdgroupInfo
            {
                adgroupId = row.GroupID > 0 ? row.GroupID : (long?)null,
                campaignId = row.PlanID,
                adgroupName = row.GroupName,
                maxPrice = row.Price,
                negativeWords = Words(row.NegativeWords),
                exactNegativeWords = Words(row.ExactNegativeWords),
                pause = row.Pause == ShenmaEnum.Status.Pasue,
                adPlatformOS = (int)row.AdPlatformOS
            };
        }

        protected override Result AddCall(List<MAdgroupInfo> items, ref List<MAdgroupInfo> added) { return new AdgroupService(Header).addAdgroup(items, ref added); }
        protected override Result UpdateCall(List<MAdgroupInfo> items, ref List<MAdgroupInfo> updated) { return new AdgroupService(Header).updateAdgroup(items, ref updated); }
        protected override Result DeleteCall(long[] ids) { return new AdgroupService(Header).deleteAdgroup(ids); }
        protected override void AfterAdd(VGroup row) { SetParentId("Groupuuid", row.Groupuuid, "GroupID", row.GroupID); }
    }

    public class KeywordUploader : ShenmaUploader<VKeyWord, EKeyWord, MKeywordInfo>
    {
        public KeywordUploader(ISettingItem user) : base(user) { }
        protected override ItemType Kind { get { return ItemType.KEYWORD; } }
        protected override string NameOf(VKeyWord row) { return row.KeyWord; }
        protected override long IdOf(VKeyWord row) { return row.KeyWordID; }
        protected override void SetId(VKeyWord row, long id) { row.KeyWordID = id; }
        protected override long? InfoId(MKeywordInfo info) { return info.keywordId; }

        protected override MKeywordInfo ToInfo(VKeyWord row)
        {
            return new MKeywordInfo
            {
                keywordId = row.KeyWordID > 0 ? row.KeyWordID : (long?)null,
                adgroupId = row.GroupID,
                campaignId = row.PlanID,
                keyword = row.KeyWord,
                price = row.Price,
                destinationUrl = row.Url,
                matchType = (int)row.MatchType,
                pause = row.Pause == ShenmaEnum.Status.Pasue
            };
        }

        protected override Result AddCall(List<MKeywordInfo> items, ref List<MKeywordInfo> added) { return new KeywordService(Header).addKeyword(items, ref added); }
        protected override Result UpdateCall(List<MKeywordInfo> items, ref List<MKeywordInfo> updated) { return new KeywordService(Header).updateKeyword(items, ref updated); }
        protected override Result DeleteCall(long[] ids) { return new KeywordService(Header).deleteKeyword(ids); }
    }

    public class CreativeUploader : ShenmaUploader<VIdea, EIdea, MCreativeInfo>
    {
        public CreativeUploader(ISettingItem user) : base(user) { }
        protected override ItemType Kind { get { return ItemType.CREATIVE; } }
        protected override string NameOf(VIdea row) { return row.Title; }
        protected override long IdOf(VIdea row) { return row.IdeaID; }
        protected override void SetId(VIdea row, long id) { row.IdeaID = id; }
        protected override long? InfoId(MCreativeInfo info) { return info.creativeId; }

        protected override MCreativeInfo ToInfo(VIdea row)
        {
            return new MCreativeInfo
            {
                creativeId = row.IdeaID > 0 ? row.IdeaID : (long?)null,
                adgroupId = row.GroupID,
                title = row.Title,
                description1 = row.Description1,
                destinationUrl = row.VisitUrl,
                displayUrl = row.ShowUrl,
                pause = row.Pause == ShenmaEnum.Status.Pasue
            };
        }

        protected override Result AddCall(List<MCreativeInfo> items, ref List<MCreativeInfo> added) { return new CreativeService(Header).addCreative(items, ref added); }
        protected override Result UpdateCall(List<MCreativeInfo> items, ref List<MCreativeInfo> updated) { return new CreativeService(Header).updateCreative(items, ref updated); }
        protected override Result DeleteCall(long[] ids) { return new CreativeService(Header).deleteCreative(ids); }
    }

    /// <summary>
    /// The uploader of a material kept as a generic material on the platform (sublink, phone,
    /// app, advanced creatives, products): its text fields are sent as they are.
    /// </summary>
    public abstract class MaterialUploader<TView, TColumn> : ShenmaUploader<TView, TColumn, MMaterialInfo> where TView : class, new() where TColumn : struct
    {
        protected MaterialUploader(ISettingItem user) : base(user) { }

        protected abstract string MaterialKind { get; }
        protected abstract string IdColumn { get; }
        protected abstract string NameColumn { get; }

        private static object Read(TView row, string name)
        {
            PropertyInfo p = typeof(TView).GetProperty(name);
            return p == null ? null : p.GetValue(row, null);
        }

        protected override string NameOf(TView row) { return Convert.ToString(Read(row, NameColumn)); }
        protected override long IdOf(TView row) { return MyConvert.ToLong(Read(row, IdColumn)); }

        protected override void SetId(TView row, long id)
        {
            PropertyInfo p = typeof(TView).GetProperty(IdColumn);
            if (p != null && p.PropertyType == typeof(long)) p.SetValue(row, id, null);
        }

        protected override long? InfoId(MMaterialInfo info) { return info.materialId; }

        protected override MMaterialInfo ToInfo(TView row)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            foreach (PropertyInfo p in typeof(TView).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (p.PropertyType == typeof(string) && p.CanRead && p.GetIndexParameters().Length == 0 && !p.Name.EndsWith("uuid", StringComparison.OrdinalIgnoreCase))
                {
                    string v = p.GetValue(row, null) as string;
                    if (v != null) fields[p.Name] = v;
                }
            }
            long id = IdOf(row);
            object pause = Read(row, "Pause");
            return new MMaterialInfo
            {
                materialId = id > 0 ? id : (long?)null,
                adgroupId = MyConvert.ToLong(Read(row, "GroupID")),
                kind = MaterialKind,
                fields = fields,
                pause = pause is ShenmaEnum.Status && (ShenmaEnum.Status)pause == ShenmaEnum.Status.Pasue
            };
        }

        protected override Result AddCall(List<MMaterialInfo> items, ref List<MMaterialInfo> added) { return new MaterialService(Header).addMaterial(items, ref added); }
        protected override Result UpdateCall(List<MMaterialInfo> items, ref List<MMaterialInfo> updated) { return new MaterialService(Header).updateMaterial(items, ref updated); }
        protected override Result DeleteCall(long[] ids) { return new MaterialService(Header).deleteMaterial(MaterialKind, ids); }
    }

    public class PhoneUploader : MaterialUploader<VPhone, EPhone>
    {
        public PhoneUploader(ISettingItem user) : base(user) { }
        protected override ItemType Kind { get { return ItemType.PHONE; } }
        protected override string MaterialKind { get { return "phone"; } }
        protected override string IdColumn { get { return "PhoneID"; } }
        protected override string NameColumn { get { return "PhoneNum"; } }
    }

    public class SublinksUpload : MaterialUploader<VSublink, ESublink>
    {
        public SublinksUpload(ISettingItem user) : base(user) { }
        protected override ItemType Kind { get { return ItemType.SUBLINK; } }
        protected override string MaterialKind { get { return "sublink"; } }
        protected override string IdColumn { get { return "SublinkID"; } }
        protected override string NameColumn { get { return "Description1"; } }
    }

    public class AppUpload : MaterialUploader<VAPP, EAPP>
    {
        public AppUpload(ISettingItem user) : base(user) { }
        protected override ItemType Kind { get { return ItemType.APP; } }
        protected override string MaterialKind { get { return "app"; } }
        protected override string IdColumn { get { return "APPID"; } }
        protected override string NameColumn { get { return "APPName"; } }
    }

    public class ProductsUploader : MaterialUploader<VProducts, EProducts>
    {
        public ProductsUploader(ISettingItem user) : base(user) { }
        protected override ItemType Kind { get { return ItemType.PRODUCTS; } }
        protected override string MaterialKind { get { return "products"; } }
        protected override string IdColumn { get { return "ID"; } }
        protected override string NameColumn { get { return "Content"; } }
    }

    public class AdvanceAppUpload : MaterialUploader<VAdvancedAPP, EAdvancedAPP>
    {
        public AdvanceAppUpload(ISettingItem user) : base(user) { }
        protected override ItemType Kind { get { return ItemType.ADVANCEDAPP; } }
        protected override string MaterialKind { get { return "advancedapp"; } }
        protected override string IdColumn { get { return "AdvancedAPPID"; } }
        protected override string NameColumn { get { return "APPName"; } }
    }

    public class AdvanceCssUpload : MaterialUploader<VAdvancedCss, EAdvancedCss>
    {
        public AdvanceCssUpload(ISettingItem user) : base(user) { }
        protected override ItemType Kind { get { return ItemType.ADVANCEDCSS; } }
        protected override string MaterialKind { get { return "advancedcss"; } }
        protected override string IdColumn { get { return "AdvancedCssID"; } }
        protected override string NameColumn { get { return "Title"; } }
    }

    public class AdvanceGoldenUpload : MaterialUploader<VAdvancedGolden, EAdvancedGolden>
    {
        public AdvanceGoldenUpload(ISettingItem user) : base(user) { }
        protected override ItemType Kind { get { return ItemType.ADVANCEDGOLDEN; } }
        protected override string MaterialKind { get { return "advancedgolden"; } }
        protected override string IdColumn { get { return "AdvancedGoldenID"; } }
        protected override string NameColumn { get { return "Title"; } }
    }

    public class AdvanceImgLinkUpload : MaterialUploader<VAdvancedImgLink, EAdvancedImgLink>
    {
        public AdvanceImgLinkUpload(ISettingItem user) : base(user) { }
        protected override ItemType Kind { get { return ItemType.ADVANCEDIMGLINK; } }
        protected override string MaterialKind { get { return "advancedimglink"; } }
        protected override string IdColumn { get { return "AdvancedImgLinkID"; } }
        protected override string NameColumn { get { return "Title"; } }
    }
}
