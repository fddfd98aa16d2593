/*
 * Builds fixed lists of MyItem entries, each pairing the text that GetAttachBinderData returns for
 * a ShenmaEnum member with an integer Value code. All three methods are static, share no state and
 * construct a new list on every call, so a caller that edits its list does not change what later
 * calls return. The online-status method picks its entries by DataType, while the other two always
 * return the same fixed pairs.
 */
using System.Collections.Generic;
using Pro.Common;
using Pro.Common.Extensions;
using Pro.Model.Common;
using Pro.Model.Enum;
using ShenmaEnum = Pro.Model.Enum.ShenmaEnum;

namespace Pro.ProShenma.CommonClass
{
    /// <summary>
    /// Holds only static factory methods, so it is never instantiated to get a list.
    /// </summary>
    public class MyItemSource
    {
        /// <summary>
        /// Returns two entries: StartPromote with Value 0 and PausePromote with Value 1.
        /// </summary>
        public static List<MyItem> GetPauseSource()
        {
            // Value here matches list position (0 then 1), so selecting by index or by Value gives
            // the same item.
            return new List<MyItem>
            {
                new MyItem{Text = ShenmaEnum.Status.StartPromote.GetAttachBinderData(),Value = 0},
                new MyItem{Text = ShenmaEnum.Status.PausePromote.GetAttachBinderData(),Value = 1},
            };
        }

        /// <summary>
        /// Returns the four OnlineType entries, with Values that are not in the same order as the
        /// list.
        /// </summary>
        public static List<MyItem> GetTagComboBoxSource()
        {
            // Position and Value differ for the last two entries: index 2 holds Four with Value 3
            // and index 3 holds Three with Value 2, so code that selects by index gets a different
            // item than code that selects by Value.
            return new List<MyItem>
            {
                new MyItem{Text = ShenmaEnum.OnlineType.One.GetAttachBinderData(),Value = 0},
                new MyItem{Text = ShenmaEnum.OnlineType.Two.GetAttachBinderData(),Value = 1},
                new MyItem{Text = ShenmaEnum.OnlineType.Four.GetAttachBinderData(),Value = 3},
                new MyItem{Text = ShenmaEnum.OnlineType.Three.GetAttachBinderData(),Value = 2},
            };
        }

        /// <summary>
        /// Fills the list only for the DataType cases listed in the switch; any other DataType
        /// matches no case and returns an empty, non-null list.
        /// </summary>
        public static List<MyItem> GeOnlineStatusComboBoxSource(DataType dtype)
        {
            var source = new List<MyItem>();
            // Each case adds codes from its own numeric band (Keyword 0 to 4, Creative 10 and 12,
            // Plan 20 to 27, Adgroup 30 to 35, Account 40 to 43, Balance 60 to 63, then 70s, 80s,
            // 90s and 100s for the Shenma creative types), so codes never repeat across cases.
            switch (dtype)
            {
                // Keyword uses Values 4, 3, 2 and 0 in that order; no entry has Value 1.
                case DataType.Keyword:
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.KeywordOnline.GetAttachBinderData(), Value = 4 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.KeywordOffline.GetAttachBinderData(), Value = 3 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.KeywordOnlineForExcess.GetAttachBinderData(), Value = 2 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.KeywordOfflineForExcess.GetAttachBinderData(), Value = 0 });
                    break;
                // Creative has only two entries, Values 12 and 10, with no entry for 11.
                case DataType.Creative:
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.CreativeOnline.GetAttachBinderData(), Value = 12 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.CreativeOffline.GetAttachBinderData(), Value = 10 });
                    break;
                // Plan Values are 21, 27, 20 and 22, so the codes jump from 22 to 27 and the list
                // is not sorted by Value.
                case DataType.Plan:
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.PlanNotBudget.GetAttachBinderData(), Value = 21 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.PlanExpire.GetAttachBinderData(), Value = 27 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.PlanSuspend.GetAttachBinderData(), Value = 20 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.PlanNotWork.GetAttachBinderData(), Value = 22 });
                    break;
                // Adgroup lists 31, 35, 30 and 32; the code 35 stands apart from the 30 to 32 run.
                case DataType.Adgroup:
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.GroupSuspend.GetAttachBinderData(), Value = 31 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.GroupExpire.GetAttachBinderData(), Value = 35 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.WaitForDelete.GetAttachBinderData(), Value = 30 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.Deleted.GetAttachBinderData(), Value = 32 });
                    break;
                // Account entries cover 40 to 43 with no gaps, listed as 41, 43, 40, 42.
                case DataType.Account:
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.CustomerSuspend.GetAttachBinderData(), Value = 41 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.InSuspend.GetAttachBinderData(), Value = 43 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.WaitForExamine.GetAttachBinderData(), Value = 40 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.RefusedToExamine.GetAttachBinderData(), Value = 42 });
                    break;
                // Balance entries cover 60 to 63, listed in the order 61, 63, 60, 62.
                case DataType.Balance:
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.NotBudget.GetAttachBinderData(), Value = 61 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.Expire.GetAttachBinderData(), Value = 63 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.BalanceWaitForExamine.GetAttachBinderData(), Value = 60 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.BalanceRefusedToExamine.GetAttachBinderData(), Value = 62 });
                    break;
                // The four Shenma creative cases below share one pattern of six entries:
                // ToBeDeleted is base+1, HasBeenDeleted base+5, LegalSuspension base+4, Frozen
                // base+0, Normal base+3 and Suspend base+2; here the base is 80.
                case DataType.ShenmaCreativeGroup:
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.ECGWToBeDeleted.GetAttachBinderData(), Value = 81 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.ECGWHasBeenDeleted.GetAttachBinderData(), Value = 85 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.ECGWELegalSuspension.GetAttachBinderData(), Value = 84 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.ECGWEFrozen.GetAttachBinderData(), Value = 80 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.ECGWENormal.GetAttachBinderData(), Value = 83 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.ECGWESuspend.GetAttachBinderData(), Value = 82 });
                    break;
                // Same six-entry pattern with base 70, for example KTWENormal is 70+3 = 73.
                case DataType.ShenmaCreativeUnit:
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.KTWToBeDeleted.GetAttachBinderData(), Value = 71 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.KTWHasBeenDeleted.GetAttachBinderData(), Value = 75 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.KTWELegalSuspension.GetAttachBinderData(), Value = 74 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.KTWEFrozen.GetAttachBinderData(), Value = 70 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.KTWENormal.GetAttachBinderData(), Value = 73 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.KTWESuspend.GetAttachBinderData(), Value = 72 });
                    break;
                // Same six-entry pattern with base 90, giving Values 91, 95, 94, 90, 93, 92.
                case DataType.ShenmaCreativeIdea:
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.ECIWToBeDeleted.GetAttachBinderData(), Value = 91 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.ECIWHasBeenDeleted.GetAttachBinderData(), Value = 95 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.ECIWELegalSuspension.GetAttachBinderData(), Value = 94 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.ECIWEFrozen.GetAttachBinderData(), Value = 90 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.ECIWENormal.GetAttachBinderData(), Value = 93 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.ECIWESuspend.GetAttachBinderData(), Value = 92 });
                    break;
                // Same six-entry pattern with base 100, giving Values 101, 105, 104, 100, 103,
                // 102.
                case DataType.ShenmaCreativeSitelink:
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.ECSWToBeDeleted.GetAttachBinderData(), Value = 101 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.ECSWHasBeenDeleted.GetAttachBinderData(), Value = 105 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.ECSWELegalSuspension.GetAttachBinderData(), Value = 104 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.ECSWEFrozen.GetAttachBinderData(), Value = 100 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.ECSWENormal.GetAttachBinderData(), Value = 103 });
                    source.Add(new MyItem { Text = ShenmaEnum.OnlineStatus.ECSWESuspend.GetAttachBinderData(), Value = 102 });
                    break;
            }

            // Entries keep the order in which they were added, not sorted by Value, and the list
            // is empty when no case matched.
            return source;
        }
    }
}
