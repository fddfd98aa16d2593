/*
 * Imports parsed rows into the database along two paths: price backup rows are inserted, and
 * keyword bidding rules are overwritten. Both public methods resolve account, plan, group and
 * keyword by name in that order. At the first failure they append a status or error message to the
 * end of the row's string list and return false; on success they append a success message. Plan
 * and group results, including misses, are kept in instance lists that are checked before each
 * database query, so one instance reused across rows shares them. Exceptions become messages in
 * the row instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.Enum;
using Pro.Bidding.ImportExport;
using Pro.Bidding.Model.Common;
using Pro.Bidding.SQLite;
using Pro.BidSogou.Enum;
using Pro.BidSogou.Bll.BidData;
using Pro.BidSogou.Common;
using Pro.BidSogou.Model.BidData;
using Pro.BidSqlite;
using Pro.Common;

namespace Pro.BidSogou.ImportExport
{
    public class BidImportProcess
    {
        #region 初始化数据
        /// <summary>
        /// Plan lookups made by this instance, both found and not found; nothing here clears the
        /// list, so a miss is returned again for the same account and name.
        /// </summary>
        private List<PlanParent> planParents = new List<PlanParent>();

        /// <summary>
        /// Group lookups made by this instance, searched by account, plan id and group name before
        /// the database is queried.
        /// </summary>
        private List<GroupParent> groupParents = new List<GroupParent>();

        #endregion

        #region 关键词出价
        /// <summary>
        /// Expects at least 11 items: account, plan, group, keyword, PC price, mobile price, ratio
        /// type text, ratio, create time, update time and backup uuid. It mutates the list by
        /// removing the last two and appending one status message, which the caller reads from the
        /// end.
        /// </summary>
        public bool ParsingKPriceBackup(DBKey aKey, MAccount mAccount, List<string> itemList)
        {
            try
            {

                // Update time and uuid are read before RemoveRange drops them, so the status
                // message lands as the tenth item, right after the nine remaining columns.
                var updatetime = itemList[9].ToDatetime();
                var backuuid = itemList[10];
                itemList.RemoveRange(9, 2);

                var accountname = itemList[0];
                if (string.IsNullOrEmpty(accountname))
                {
                    itemList.Add("账户名为空");
                    return false;
                }
                // Comparison is case-insensitive through ToLower but does not trim, so "Shop"
                // matches "SHOP" while " Shop" does not.
                if (mAccount == null ||
                    string.Compare(accountname.ToLower(), mAccount.AccountName.ToLower()) != 0)
                {
                    itemList.Add("账户名不存在");
                    return false;
                }
                var PlanName = itemList[1];
                if (string.IsNullOrEmpty(PlanName))
                {
                    itemList.Add("计划名为空");
                    return false;
                }
                // May return a cached result; a cached miss still has a State other than Succeed
                // and fails here.
                var pParent = GetPlanParent(mAccount.AccountID, PlanName, aKey);
                if (pParent.State != EImportState.Succeed)
                {
                    itemList.Add("未找到计划");
                    return false;
                }

                var groupName = itemList[2];
                if (string.IsNullOrEmpty(groupName))
                {
                    itemList.Add("组名为空");
                    return false;
                }
                var gParent = GetGroupParent(pParent, groupName, aKey);
                if (gParent.State != EImportState.Succeed)
                {
                    itemList.Add("未找到组");
                    return false;
                }
                var keyname = itemList[3];
                // The keyword is matched by name within the resolved group, so the same text in
                // another group is not found.
                var keyword = BBidKeyword.GetMRuleByCorrespondence(aKey, gParent, keyname);
                if (keyword == null)
                {
                    itemList.Add("关键词错误");
                    return false;
                }

                //组装出价备份
                var backup = new MKPriceBackupDetail();
                backup.AccountID = mAccount.AccountID;
                backup.AccountName = accountname;
                backup.PlanID = pParent.PlanId;
                backup.PlanName = PlanName;
                backup.GroupID = gParent.GroupId;
                backup.GroupName = groupName;
                backup.KeywordID = keyword.KeywordID;
                backup.Keyword = keyword.Keyword;
                backup.PCPrice = itemList[4].ToDouble();
                backup.MBPrice = itemList[5].ToDouble();
                // Only text exactly equal to the 比例出价 enum name selects ratio bidding; any other
                // text, including an empty cell, yields 直接出价.
                backup.PriceRatioType = ((string.Compare(itemList[6], SogouEnum.PriceRatioType.比例出价.ToString()) == 0)
                            ? SogouEnum.PriceRatioType.比例出价
                            : SogouEnum.PriceRatioType.直接出价);
                backup.PriceRatio = itemList[7].ToDouble();

                // Unlike the update time, the create time is still read from its original position
                // because RemoveRange removed only items 9 and 10.
                backup.CreateTime = itemList[8].ToDatetime();
                backup.UpdateTime = updatetime;
                backup.Backupuuid = backuuid;
                if (BKPriceBackupDetailBase.Insert(aKey, backup))
                {
                    itemList.Add("导入成功");
                    return true;
                }
                itemList.Add("数据库写入失败");
                return false;
            }
            catch (ImportException ex)
            {
                var msg = ex.Message;
                itemList.Add(msg);
                return false;
            }
            catch (Exception ex)
            {
                var msg = "发生插入错误,原因：" + ex.Message;
                itemList.Add(msg);
                BidSogouLog.BidSogou.Print.Error("发生插入错误", ex);
                return false;
            }

        }
        #endregion

        #region 导入数据

        /// <summary>
        /// Works on the converted row object and appends its messages to CsvData. It succeeds only
        /// by overwriting an existing keyword rule; it never creates one.
        /// </summary>
        public bool Parsing(ParsingItem parsingItem)
        {
            List<string> item = parsingItem.CsvData;
            try
            {
                MBidExport mtemp = ImportConvert.GetMBidExport(parsingItem.Item);

                DBKey aKey = parsingItem.DBKey;
                var importtype = parsingItem.ImportType;

                #region 检查导入的合法性
                // A row whose bidding way needs extra setting columns is rejected when the file
                // lacks them; for example, a 定时出价 row in a file without the once-time column
                // fails.
                if (mtemp.Ways == BidEnum.EBiddingWays.定时出价 && !parsingItem.IsContainOnceTime)
                {
                    item.Add("导入定时出价设置失败，无法定位定时出价设置列");
                    return false;
                }

                if (mtemp.Ways == BidEnum.EBiddingWays.循环出价 && !parsingItem.IsContainLoopTime)
                {
                    item.Add("导入循环出价设置失败，无法定位循环出价设置列");
                    return false;
                }

                if (!string.IsNullOrEmpty(mtemp.keywordReplace) && !parsingItem.IsContainReplaceKeyword)
                {
                    item.Add("导入关键词替换词设置失败，无法定位关键词替换词设置列");
                    return false;
                }

                #endregion

                #region 获取账户信息

                var accounttemp = parsingItem.MAccount as MAccount;
                string accountName = mtemp.VAccountName;
                // -1 marks "no matching account" and is replaced only when the supplied account
                // matches by trimmed, lower-cased name.
                long accountId = -1;

                if (accounttemp != null &&
                string.Compare(accountName.ToLower().Trim(),
                                accounttemp.AccountName.ToLower().Trim()) == 0)
                {
                    accountId = accounttemp.AccountID;
                }

                if (accountId == -1)
                {
                    // An empty name and a mismatched name get different messages, but both stop
                    // the row.
                    if (string.IsNullOrEmpty(accountName)) { item.Add("账户名为空"); }
                    else { item.Add("账户名不存在"); }
                    return false;
                }
                #endregion

                #region 获取计划信息

                string PlanName = mtemp.VPlanName;
                if (string.IsNullOrEmpty(PlanName))
                {
                    item.Add("计划名为空");
                    return false;
                }
                var pParent = GetPlanParent(accountId, PlanName, aKey);
                if (pParent.State != EImportState.Succeed)
                {
                    item.Add("未找到计划");
                    return false;
                }
                #endregion

                #region 获取组信息
                var groupName = mtemp.VGroupName;
                if (string.IsNullOrEmpty(groupName))
                {
                    item.Add("组名为空");
                    return false;
                }
                var gParent = GetGroupParent(pParent, groupName, aKey);
                if (gParent.State != EImportState.Succeed)
                {
                    item.Add("未找到组");
                    return false;
                }
                #endregion

                #region 获取关键词
                //获取关键词
                var keyword = mtemp.keyword;
                if (string.IsNullOrEmpty(keyword))
                {
                    item.Add("关键词错误");
                    return false;
                }
                #endregion

                // Resolved ids and names are written back onto the row object before it is turned
                // into a rule; the plan id is taken from the group record.
                mtemp.AccountId = accountId;
                mtemp.PlanId = gParent.PlanId;
                mtemp.GroupId = gParent.GroupId;
                mtemp.VGroupName = groupName;
                mtemp.VPlanName = PlanName;
                mtemp.VAccountName = accountName;

                #region 获取关键词推广详情
                // Resolving the keyword name inside the group gives the keyword id that the rule
                // lookup below needs.
                var keywordRule = BBidKeyword.GetMRuleByCorrespondence(aKey, gParent, keyword);
                if (keywordRule == null)
                {
                    item.Add("关键词错误");
                    return false;
                }
                #endregion

                // A keyword without a stored rule row is rejected, because this path only updates
                // existing rules.
                var temp = BBidKeywordRules.GetMRule(aKey, keywordRule.KeywordID);
                if (temp == null)
                {
                    item.Add("关键词错误");
                    return false;
                }

                mtemp.AccountId = accountId;
                mtemp.KeywordId = keywordRule.KeywordID;

                // Any stored device other than None counts as a device-specific (mobile) rule, and
                // this flag decides which import types may overwrite it.
                bool bExceptDevice = false;
                if (temp.Device != BidEnum.EBiddingDevice.None)
                    bExceptDevice = true;


                // The new rule comes entirely from the imported row, so values in the stored rule
                // that the row does not carry are not kept.
                MBidKeywordRules mnewrule = getNewMODefaultBidRule(mtemp, temp.KeyWordID);

                // OnlyPC requires a stored device of None, OnlyMobile requires any other device,
                // and All picks a branch from the stored device; for example, a stored None with
                // All jumps to the OnlyPC branch. An import type matching none of these cases
                // writes nothing and adds no message but still returns true.
                switch (importtype)
                {

                    case EImportType.OnlyPC:
                        {
                            if (bExceptDevice)
                            {
                                item.Add("无法覆盖移动基准价格");
                                return false;
                            }

                            var folderuuid = string.Empty;
                            // A folder is applied only when the file has a folder column, the row
                            // names a folder, and the lookup returns a uuid; otherwise Folderuuid
                            // keeps whatever the new rule was created with.
                            if (!string.IsNullOrEmpty(mtemp.FolderName) &&
                                parsingItem.IsContainFolder)
                            {
                                folderuuid = BBidFolder.GetMuuidFromFolderName(aKey,
                                    mnewrule.KeyWordID, mtemp.FolderName);
                                if (!string.IsNullOrEmpty(folderuuid))
                                    mnewrule.Folderuuid = folderuuid;
                            }
                            bool r = BBidKeywordRulesBase.Update(aKey, mnewrule, null);
                            if (r)
                            {
                                item.Add("导入成功");
                            }
                            else
                            {
                                item.Add("写入数据库失败");
                                return false;
                            }
                        }
                        break;

                    case EImportType.OnlyMobile:
                        {
                            if (!bExceptDevice)
                            {
                                item.Add("无法覆盖PC基准价格");
                                return false;
                            }

                            var folderuuid = string.Empty;
                            if (!string.IsNullOrEmpty(mtemp.FolderName) &&
                                parsingItem.IsContainFolder)
                            {
                                folderuuid = BBidFolder.GetMuuidFromFolderName(aKey,
                                    mnewrule.KeyWordID, mtemp.FolderName);
                                if (!string.IsNullOrEmpty(folderuuid))
                                    mnewrule.Folderuuid = folderuuid;
                            }
                            bool r = BBidKeywordRulesBase.Update(aKey, mnewrule, null);
                            if (r)
                            {
                                item.Add("导入成功");
                            }
                            else
                            {
                                item.Add("写入数据库失败");
                                return false;
                            }

                        }
                        break;

                    case EImportType.All:
                        {
                            if (bExceptDevice)
                            {
                                goto case EImportType.OnlyMobile;
                            }
                            else
                            {
                                goto case EImportType.OnlyPC;
                            }
                        }
                }
                // A true result means a success message was appended, except in the
                // no-matching-case path noted at the switch.
                return true;
            }
            catch (ImportException ex)
            {
                item.Add(ex.Message);
                return false;
            }
            catch (Exception ex)
            {
                item.Add("发生插入错误,原因：" + ex.Message);
                BidSogouLog.BidSogou.Print.Error("发生插入错误", ex);
                return false;
            }
        }




        #endregion

        #region 分析获取规则数据

        /// <summary>
        /// Copies the imported settings onto a fresh rule and fills gaps with defaults. A missing
        /// start date becomes now, a missing end date becomes MyTools.EndDateTime, an empty
        /// OptHours becomes null, BidStepSize is always 0, and UpdateTime is stamped with the
        /// current time.
        /// </summary>
        private MBidKeywordRules getNewMODefaultBidRule(MBidExport m, long keywordid)
        {
            var bidkeywordrule = new MBidKeywordRules();
            //KeyWordID
            bidkeywordrule.SetKeyWordID(keywordid);
            //设备
            bidkeywordrule.Device = m.Device;
            //暂停出价
            bidkeywordrule.BiddingPause = m.BiddingPause;
            //是否开启预估排名
            bidkeywordrule.IsEnableEstimate = (int)m.IsEnableEstimate;
            //更新时间
            bidkeywordrule.UpdateTime = DateTime.Now;
            //设置排名范围和优先级
            bidkeywordrule.Priority = m.Priority;
            //方式
            bidkeywordrule.Ways = m.Ways;
            //替换关键词
            bidkeywordrule.ReplaceKeyword = m.keywordReplace;
            
            //开始时间
            if (m.StartDate.HasValue)
                bidkeywordrule.StartDate = m.StartDate.Value;
            else
                bidkeywordrule.StartDate = DateTime.Now;

            //结束时间
            if (m.EndDate.HasValue)
                bidkeywordrule.EndDate = m.EndDate.Value;
            else
                bidkeywordrule.EndDate = MyTools.EndDateTime;

            //设置时间
            if (string.IsNullOrEmpty(m.OptHours))
                bidkeywordrule.OptHours = null;
            else
                bidkeywordrule.OptHours = m.OptHours;


            //离首位最高排名
            bidkeywordrule.AdRankBegin = m.AdRankBegin;
            //最靠后排名
            bidkeywordrule.AdRankEnd = m.AdRankEnd;
            //出价步长
            bidkeywordrule.BidStepSize = 0;
            //最高价格
            bidkeywordrule.MaxBid = m.MaxBid;
            //最低价格
            bidkeywordrule.MinBid = m.MinBid;
            //区域
            bidkeywordrule.Region = m.Region;
            //调价频率
            bidkeywordrule.ScheduleInterval = m.ScheduleInterval;
            //策略
            bidkeywordrule.Strategy = m.Strategy;
            //类型
            bidkeywordrule.Type = m.Type;
            //虚拟高度
            bidkeywordrule.VirtualHeight = m.VirtualHeight;
            //虚拟高度类型
            bidkeywordrule.VirtualHeightType = m.VirtualHeightType;
            //操作类型
            bidkeywordrule.RegionType = m.RegionType;

            //恢复价格
            bidkeywordrule.RestorePrice = m.RestorePrice;

            return bidkeywordrule;
        }

        #endregion

        #region 组织计划和组

        /// <summary>
        /// Queries the group table by plan id and group name and uses GroupID and PriceRatio from
        /// the first returned row. A group ratio at or below 0 falls back to the plan's ratio; for
        /// example, a group ratio of 0 under a plan ratio of 1.2 gives 1.2. A miss is returned with
        /// GroupId -1 and State None, and callers treat it as not found.
        /// </summary>
        private GroupParent GetGroupParent(PlanParent pParent, string _GroupName, DBKey aKey)
        {

            // The group name is compared with ==, which is ordinal and case-sensitive.
            var temp = groupParents.FirstOrDefault(c => c.AccountId == pParent.AccountId
                    && c.PlanId.Equals(pParent.PlanId) && c.GroupName == _GroupName);

            if (temp != null)
                return temp;

            var wPlanId = new SqlWhere();
            wPlanId.ColumnName = ColumnName.EGroup.PlanID.ToString();
            wPlanId.Connection = ConnectionSign.And;
            wPlanId.Search = SearchSign.Equal;
            wPlanId.Value = pParent.PlanId;

            var wGroupName = new SqlWhere();
            wGroupName.ColumnName = ColumnName.EGroup.GroupName.ToString();
            wGroupName.Connection = ConnectionSign.And;
            wGroupName.Search = SearchSign.Equal;
            wGroupName.Value = _GroupName;

            var mGroupBiddingControls = BGroupBase.GetList(aKey, new List<SqlWhere> { wPlanId, wGroupName },
                null, null, null,
                new[] { ColumnName.EGroup.GroupID, ColumnName.EGroup.PriceRatio });

            if (mGroupBiddingControls.Count > 0)
            {
                temp = new GroupParent();
                temp.AccountId = pParent.AccountId;
                temp.PlanName = pParent.PlanName;
                temp.PlanId = pParent.PlanId;
                temp.GroupId = mGroupBiddingControls[0].GroupID;
                if (mGroupBiddingControls[0].PriceRatio <= 0)
                    temp.PriceRatio = pParent.PriceRatio;
                else
                    temp.PriceRatio = mGroupBiddingControls[0].PriceRatio;

                temp.State = EImportState.Succeed;
                // Found and missing results are both added to the list, so callers check State
                // rather than null.
                groupParents.Add(temp);
                return temp;
            }
            temp = new GroupParent();

            temp.AccountId = pParent.AccountId;
            temp.PlanName = pParent.PlanName;
            temp.PlanId = pParent.PlanId;
            temp.PriceRatio = pParent.PriceRatio;
            temp.GroupId = -1;
            temp.State = EImportState.None;
            groupParents.Add(temp);
            return temp;
        }


        /// <summary>
        /// Searches the cache by exact plan name and by account id in string form, then queries the
        /// plan table filtered by plan name only and takes the first row. The stored AccountId
        /// comes from the argument, not from the row.
        /// </summary>
        private PlanParent GetPlanParent(long _AccountId, string _PlanName, DBKey aKey)
        {

            var temp = planParents.FirstOrDefault(c => c.PlanName.Equals(_PlanName)
                && c.AccountId == _AccountId.ToString());

            if (temp != null)
                return temp;

            var wPlanName = new SqlWhere();
            wPlanName.ColumnName = ColumnName.EPlan.PlanName.ToString();
            wPlanName.Connection = ConnectionSign.And;
            wPlanName.Search = SearchSign.Equal;
            wPlanName.Value = _PlanName;

            var mBidPlan = BPlanBase.GetList(aKey, new List<SqlWhere> { wPlanName },
                null, null, null,
                new[]
                {
                    ColumnName.EPlan.PlanId, ColumnName.EPlan.PlanName, ColumnName.EPlan.PriceRatio,
                    ColumnName.EPlan.Regions
                });

            // Regions and PriceRatio are copied from the plan row; GetGroupParent later uses this
            // PriceRatio as its fallback.
            if (mBidPlan.Count > 0)
            {
                temp = new PlanParent();
                temp.AccountId = _AccountId.ToString();
                temp.PlanName = mBidPlan[0].PlanName;
                temp.PlanId = mBidPlan[0].PlanId;
                temp.State = EImportState.Succeed;
                temp.PriceRatio = mBidPlan[0].PriceRatio;
                temp.Regions = mBidPlan[0].Regions;
                planParents.Add(temp);
                return temp;
            }

            // A miss is cached with PlanId -1, PriceRatio 1 and State None, so later rows with the
            // same account and name get it back without another query.
            temp = new PlanParent();
            temp.AccountId = _AccountId.ToString();
            temp.PlanName = _PlanName;
            temp.PriceRatio = 1;
            temp.PlanId = -1;
            temp.State = EImportState.None;
            planParents.Add(temp);
            return temp;
        }
        #endregion
    }
}
