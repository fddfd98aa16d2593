/*
 * Builds one text line for a keyword row by walking the supplied column list in order and, for
 * each column, picking the matching value from the keyword view. Columns are matched by their
 * exact display name, so the output has one value per column in the same order as columnItems.
 * Each value is followed by the "</DataGridRow>" marker, so a caller can split the string back
 * into cells by that marker. A few values are worked out once before the loop: the device text and
 * a position-change arrow. Those values are then reused for every column that needs them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Pro.Bidding.Enum;
using Pro.Bidding.Model.Manager;
using Pro.BidQH360.Client.BidSystem;
using Pro.BidQH360.Enum;
using Pro.BidQH360.Model;
using Pro.BidQH360.Model.BidData;
using Pro.Common;
using Jw.Control;
using Jwsem.MQSDK;

namespace Pro.BidQH360.Client.BidKeyword
{
    /// <summary>
    /// Interaction logic for BidKeywordSet.xaml
    /// </summary>
    public partial class BidKeywordSet : UserControl
    {

        #region 监控项和评估项自定义行 数据加载
        /// <summary>
        /// NoInlining stops the JIT from inlining this method into its callers. The method reads
        /// only its two arguments and touches no instance state, so repeated calls with the same
        /// row and columns give the same string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string FormatKeywordRow(List<ColumnItem> columnItems, MBidKeywordView item)
        {
            // 20 is only the starting capacity. The builder grows as values are appended, so a
            // long column list needs no other sizing.
            StringBuilder builder = new StringBuilder(20);
            // The device text depends only on the row, not on the column, so it is looked up once
            // here and reused for every "设备" column.
            string attachBinderData = item.Device.GetAttachBinderData();
            string str10 = string.Empty;
            // The sign of PostionChange picks the arrow. For example, +2 gives "↑", -1 gives "↓",
            // and 0 leaves the empty string. The arrow is only emitted through the "超链接" column
            // further down.
            if (item.PostionChange > 0)
            {
                str10 = "↑";
            }
            else if (item.PostionChange < 0)
            {
                str10 = "↓";
            }
            // Output order follows columnItems exactly. A column listed twice gives its value
            // twice, and an empty list returns an empty string with no markers at all.
            foreach (ColumnItem item2 in columnItems)
            {
                string str11;
                string devices;
                // The switch compares names as ordinal, case-sensitive strings. For example, "ctr"
                // matches only in lower case, and "CTR" would fall to the default branch.
                string itemName = item2.ColumnName;
                devices = itemName;
                switch (devices)
                {
                    case "设备":
                        str11 = attachBinderData;
                        break;
                    case "出价方式":
                        // The bidding status is shown through GetAttachBinderData, the same lookup
                        // the device and the creative fields use, rather than through ToString.
                        str11 = item.BiddingStatus.GetAttachBinderData();
                        break;
                    case "匹配模式":
                        str11 = item.ShowStatus;
                        break;
                    case "关键词":
                        str11 = item.Keyword;
                        break;
                    case "展现":
                        // Plain numeric counters use the default ToString. Their text therefore
                        // follows the current culture and carries no fixed decimal format, unlike
                        // the price columns below.
                        str11 = item.RImpression.ToString();
                        break;
                    case "点击":
                        str11 = item.RClick.ToString();
                        break;
                    case "消费":
                        str11 = item.RCost.ToString();
                        break;
                    case "ctr":
                        str11 = item.RVCtr.ToString();
                        break;
                    case "点击均价":
                        str11 = item.RCpc.ToString();
                        break;
                    case "平均排名":
                        str11 = (item.AvgRank).ToString();
                        break;
                    case "关键词ID":
                        str11 = item.KeywordID.ToString();
                        break;
                    case "字数":
                        str11 = item.KeywordLength.ToString();
                        break;
                    case "PC出价":
                        // "PC出价" shows the initial PC price and "计划出价" shows the current PCPrice.
                        // Both, as well as the "数值" ratio, use QH360Constant.PriceFormat, so they
                        // all render with the same pattern.
                        str11 = (item.InitPCPrice).ToString(QH360Constant.PriceFormat);
                        break;
                    case "计划出价":
                        str11 = item.PCPrice.ToString(QH360Constant.PriceFormat);
                        break;
                    case "数值":
                        str11 = item.PriceRatio.ToString(QH360Constant.PriceFormat);
                        break;
                    case "PC排名":
                        str11 = item.ShowPCRankCur;
                        break;
                    case "MB出价":
                        // The mobile price pair mirrors the PC pair: InitMBPrice feeds "MB出价" and
                        // MBPrice feeds "计划MB出价", both using the price format.
                        str11 = (item.InitMBPrice).ToString(QH360Constant.PriceFormat);
                        break;
                    case "计划MB出价":
                        str11 = item.MBPrice.ToString(QH360Constant.PriceFormat);
                        break;
                    case "MB排名":
                        str11 = item.ShowMBRankCur;
                        break;
                    case "创意呈现方式":
                        str11 = item.Ways.GetAttachBinderData();
                        break;
                    case "创意类型":
                        str11 = item.Type.GetAttachBinderData();
                        break;
                    case "超链接":
                        // Despite its name, this column carries the position-change arrow computed
                        // before the loop, not a URL. When the position is unchanged it is empty.
                        str11 = str10;
                        break;
                    case "完成日期":
                        {
                            // A finish date equal to DateTime.MinValue or to the fixed year-1800
                            // value counts as unset and shows as blank. Any other date is written
                            // in 24-hour "yyyy-MM-dd HH:mm:ss" form, with no time zone or
                            // culture-specific text.
                            string finishDateFormat = (item.FinishDate == DateTime.MinValue ||
                                                       item.FinishDate == new DateTime(1800, 1, 1))
                                ? ""
                                : item.FinishDate.ToString("yyyy-MM-dd HH:mm:ss");
                            str11 = finishDateFormat;
                        }
                        break;
                    case "计划暂停":
                        // Pause is cast straight to PauseStatus before the lookup. An integer that
                        // has no named member still converts, and the text then depends on what
                        // GetAttachBinderData returns for that value.
                        str11 = ((QH360Enum.PauseStatus)item.Pause).GetAttachBinderData();
                        break;
                    case "全网状态":
                        // OnlineStatus is turned into a string and passed, together with the
                        // KEYWORD item type, to CustomConvert. The display text is taken from the
                        // status that comes back.
                        str11 = CustomConvert.ToOnLineStatus(BidQH360.AccountManager.Enum.BaseEnum.ItemType.KEYWORD, item.OnlineStatus.ToString()).GetAttachBinderData();
                        break;
                    case "PC排名质量":
                        str11 = item.PCQuality.ToString();
                        break;
                    case "MB排名质量":
                        str11 = item.MBQuality.ToString();
                        break;
                    case "Folderuuid":
                        str11 = item.Folderuuid;
                        break;
                    case "匹配方式":
                        // MatchType goes through an int cast and then into QH360Enum.MatchType
                        // before the text lookup. This translates between the model's
                        // representation and the enum by numeric value.
                        str11 = ((QH360Enum.MatchType)(int)item.MatchType).GetAttachBinderData();
                        break;
                    case "组名":
                        str11 = item.GroupName;
                        break;
                    case "计划名":
                        str11 = item.PlanName;
                        break;
                    case "账户名":
                        str11 = item.AccountName;
                        break;
                    case "网站":
                        str11 = item.PreAdUrl;
                        break;
                    case "移动全网状态":
                        // This is the mobile counterpart of "全网状态". It uses MobileOnlineStatus and
                        // ToMobileOnlineStatus with the same KEYWORD item type.
                        str11 = CustomConvert.ToMobileOnlineStatus(BidQH360.AccountManager.Enum.BaseEnum.ItemType.KEYWORD, item.MobileOnlineStatus.ToString()).GetAttachBinderData();
                        break;
                    case "实时首地址":
                        // The address columns copy the row's URL strings unchanged. Several
                        // similarly named fields feed different labels, so the label decides the
                        // field, not the property name.
                        str11 = item.LastAdUrl;
                        break;
                    case "实时原始首地址":
                        str11 = item.FirstAdUrl;
                        break;
                    case "落地页":
                        str11 = item.Visiturl;
                        break;
                    case "实时最新地址":
                        str11 = item.SecAdUrl;
                        break;
                    case "实时末地址":
                        str11 = item.ThdAdUrl;
                        break;
                    case "实时终点地址":
                        str11 = item.FourAdUrl;
                        break;
                    case "实时终点目标地址":
                        str11 = item.FifAdUrl;
                        break;
                    case "移动访问Url":
                        str11 = item.MobileVisiturl;
                        break;
                    case "转化数":
                        str11 = item.Conv.ToString();
                        break;
                    case "转化成本":
                        // This conversion cost is a number formatted with
                        // QH360Constant.CurrencyFormat here. The Show-prefixed cost columns below
                        // are already strings and are copied without further formatting.
                        str11 = item.ConvCost.ToString(QH360Constant.CurrencyFormat);
                        break;
                    case "接口转化数":
                        // Every Show-prefixed member from here on is a preformatted string taken
                        // as is. How it reads, including for missing data, is decided by the view
                        // model, not by this method.
                        str11 = item.ShowConversation;
                        break;
                    case "接口转化累计数":
                        str11 = item.ShowSumConversation;
                        break;
                    case "留资数":
                        str11 = item.ShowCustomer;
                        break;
                    case "留资累计数":
                        str11 = item.ShowSumCustomer;
                        break;
                    case "点击私信":
                        str11 = item.ShowMessage;
                        break;
                    case "点击私信累计数":
                        str11 = item.ShowSumMessage;
                        break;
                    case "接口转化成本":
                        str11 = item.ShowConversationCost;
                        break;
                    case "转化累计成本":
                        str11 = item.ShowSumConversationCost;
                        break;
                    case "留资成本":
                        str11 = item.ShowCustomerCost;
                        break;
                    case "留资累计成本":
                        str11 = item.ShowSumCustomerCost;
                        break;
                    case "点击私信成本":
                        str11 = item.ShowMessageCost;
                        break;
                    case "点击私信累计成本":
                        str11 = item.ShowSumMessageCost;
                        break;
                    case "立即咨询按钮点击":
                        str11 = item.ShowItr;
                        break;
                    case "加入购物车按钮点击":
                        // "加入购物车按钮点击" maps to ShowCar, while the later "加入购物车按钮点击数" maps to
                        // ShowCart. The two labels are distinct keys and read different
                        // properties.
                        str11 = item.ShowCar;
                        break;
                    case "立即下载按钮点击":
                        // Similarly, "立即下载按钮点击" reads ShowWsr, while "立即下载按钮点击数" further down
                        // reads ShowDownload.
                        str11 = item.ShowWsr;
                        break;
                    case "展开微信号点击数":
                        str11 = item.ShowClickWx;
                        break;
                    case "展开微信号点击成本":
                        str11 = item.ShowClickWxCost;
                        break;
                    case "复制微信按钮点击":
                        str11 = item.ShowClickBtnWx;
                        break;
                    case "复制微信按钮点击成本":
                        str11 = item.ShowClickBtnWxCost;
                        break;
                    case "复制微信号点击数":
                        str11 = item.ShowCopyWx;
                        break;
                    case "复制微信号点击成本":
                        str11 = item.ShowCopyWxCost;
                        break;
                    case "展开微信二维码数":
                        str11 = item.ShowOpenWx;
                        break;
                    case "展开微信二维码成本":
                        str11 = item.ShowOpenWxCost;
                        break;
                    case "扫一扫微信二维码数":
                        str11 = item.ShowScanWx;
                        break;
                    case "扫一扫微信二维码成本":
                        str11 = item.ShowScanWxCost;
                        break;
                    case "提交留言按钮点击":
                        str11 = item.ShowSubmit;
                        break;
                    case "提交留言按钮点击成本":
                        str11 = item.ShowSubmitCost;
                        break;
                    case "点击800电话数":
                        str11 = item.ShowPhone;
                        break;
                    case "点击800电话成本":
                        str11 = item.ShowPhoneCost;
                        break;
                    case "立即下载按钮点击数":
                        str11 = item.ShowDownload;
                        break;
                    case "立即下载按钮点击成本":
                        str11 = item.ShowDownloadCost;
                        break;
                    case "注册按钮点击数":
                        str11 = item.ShowRegister;
                        break;
                    case "注册按钮点击成本":
                        str11 = item.ShowRegisterCost;
                        break;
                    case "登录按钮点击数":
                        str11 = item.ShowLogin;
                        break;
                    case "登录按钮点击成本":
                        str11 = item.ShowLoginCost;
                        break;
                    case "会话按钮点击数":
                        str11 = item.ShowDialogue;
                        break;
                    case "会话按钮点击成本":
                        str11 = item.ShowDialogueCost;
                        break;
                    case "加入购物车按钮点击数":
                        str11 = item.ShowCart;
                        break;
                    case "加入购物车按钮点击成本":
                        str11 = item.ShowCartCost;
                        break;
                    case "点击购买按钮点击数":
                        str11 = item.ShowOrder;
                        break;
                    case "点击购买按钮点击成本":
                        str11 = item.ShowOrderCost;
                        break;
                    case "点击付款按钮点击数":
                        str11 = item.ShowPayment;
                        break;
                    case "点击付款按钮点击成本":
                        str11 = item.ShowPaymentCost;
                        break;
                    case "报名电话按钮点击数":
                        str11 = item.ShowSignup;
                        break;
                    case "报名电话按钮点击成本":
                        str11 = item.ShowSignupCost;
                        break;
                    case "在线活动按钮点击数":
                        str11 = item.ShowActivity;
                        break;
                    case "在线活动按钮点击成本":
                        str11 = item.ShowActivityCost;
                        break;
                    case "点击领取优惠券1数":
                        str11 = item.ShowTConv1;
                        break;
                    case "点击领取优惠券1成本":
                        str11 = item.ShowTConv1Cost;
                        break;
                    case "点击领取优惠券2数":
                        str11 = item.ShowTConv2;
                        break;
                    case "点击领取优惠券2成本":
                        str11 = item.ShowTConv2Cost;
                        break;
                    case "点击领取优惠券3数":
                        str11 = item.ShowTConv3;
                        break;
                    case "点击领取优惠券3成本":
                        str11 = item.ShowTConv3Cost;
                        break;

                    // An unknown column name still produces an empty value followed by the marker.
                    // This keeps every later value at the same position as its column.
                    default:
                        str11 = string.Empty;
                        break;
                }
                // The marker is appended after every value, including the last one. For example,
                // three columns give "a</DataGridRow>b</DataGridRow>c</DataGridRow>". A null value
                // concatenates as an empty string, so a missing keyword or URL still yields an
                // empty cell rather than an exception.
                builder.Append(str11 + @"</DataGridRow>");
            }
            // The result is the concatenation of all the cells, with no leading marker.
            return builder.ToString();

        }
        #endregion
    }
}
