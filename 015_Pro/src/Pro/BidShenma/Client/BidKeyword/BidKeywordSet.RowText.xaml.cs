/*
 * Builds one line of text for a keyword row, with one cell per entry in a caller-supplied column
 * list, kept in list order. Two values are worked out from the keyword view before the loop: the
 * device text and the position-change text. The columns that show them reuse these values. Every
 * other column is found by comparing its name with display strings from the resource string table,
 * and the first match wins. Enum-backed fields become text through
 * EnumExtensions.GetAttachBinderData, prices and conversion cost use format strings from the same
 * table, and a separator string from the table follows each cell.
 */
using Pro.BidShenma.Client.BidSystem;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Model;
using Pro.BidShenma.Model.BidData;
using Pro.Common;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Clipboard = System.Windows.Forms.Clipboard;
using DataFormats = System.Windows.Forms.DataFormats;
using IDataObject = System.Windows.Forms.IDataObject;
using Screen = System.Windows.Forms.Screen;


namespace Pro.BidShenma.Client.BidKeyword
{
	/// <summary>
	/// BidKeywordSet.xaml 的交互逻辑
	/// </summary>
	public partial class BidKeywordSet : UserControl
	{
		/// <summary>
		/// NoInlining stops the JIT from inlining this method into its callers, so it stays a frame
		/// of its own in stack traces and profiles.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string BuildRowText(List<ColumnItem> columns, MBidKeywordView keywordView)
		{
			// A capacity of 20 is only a starting size. The builder grows as cells are appended,
			// so rows with many columns or long URLs still fit.
			StringBuilder stringBuilder = new StringBuilder(20);
			// Device text is resolved once per row, before the loop, and reused by the column that
			// shows it, instead of being converted again inside the chain.
			string localConvertAttachType = EnumExtensions.GetAttachBinderData(keywordView.Device);
			string showPCRankCur = keywordView.ShowPCRankCur;
			string showMBRankCur = keywordView.ShowMBRankCur;
			// Position text stays empty when PostionChange is zero. A positive change selects one
			// table string and a negative change another. For example, +3 takes the first, -2 the
			// second, and 0 leaves that cell blank.
			string positionText = string.Empty;
			if (keywordView.PostionChange > 0)
			{
				positionText = StringResources.StringTable.F0bxDjJJlU(40300);
			}
			else if (keywordView.PostionChange < 0)
			{
				positionText = StringResources.StringTable.F0bxDjJJlU(40316);
			}
			string reportRangeText = DateFrame_ReportRange._dateframeText.Text.ToString();
			// Columns are visited in list order, so the cells come out in the caller's column
			// order. A duplicated column yields its value twice, and an empty list makes the
			// method return an empty string.
			foreach (ColumnItem columnItem in columns)
			{
				// Starts empty, so a column name that matches none of the branches below still
				// produces an empty cell and its separator, which keeps the row aligned with the
				// column list.
				string cellText = "";
				string columnName = columnItem.ColumnName;
				// String == compares ordinally and is case-sensitive. The chain stops at the first
				// branch whose table string equals the column name, so if two keys ever returned
				// equal strings, only the earlier branch would ever be used.
				if (columnName == StringResources.StringTable.F0bxDjJJlU(38796))
				{
					cellText = keywordView.ShowRuleDescript;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(32384))
				{
					cellText = localConvertAttachType;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(48800))
				{
					// BiddingStatus goes through the same conversion helper as Device, so its text
					// depends on that helper rather than on this method.
					cellText = EnumExtensions.GetAttachBinderData(keywordView.BiddingStatus);
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(30654))
				{
					cellText = keywordView.ShowStatus;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(48830))
				{
					cellText = keywordView.Keyword;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(30704))
				{
					// Report metrics use plain ToString() with no format argument, unlike the
					// price columns further down, which pass a format string.
					cellText = keywordView.RImpression.ToString();
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(30730))
				{
					cellText = keywordView.RClick.ToString();
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(30746))
				{
					cellText = keywordView.RCost.ToString();
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(30760))
				{
					cellText = keywordView.RCtr.ToString();
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(30772))
				{
					cellText = keywordView.RCpc.ToString();
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31194))
				{
					cellText = keywordView.AvgRank.ToString();
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(48848))
				{
					cellText = keywordView.KeywordID.ToString();
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(48872))
				{
					cellText = keywordView.KeywordLength.ToString();
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(32400))
				{
					// Initial price, current price and price ratio for PC, and initial and current
					// price for mobile, all use the format string fetched with key 28652. Changing
					// that table entry changes all five columns together.
					cellText = keywordView.InitPCPrice.ToString(StringResources.StringTable.F0bxDjJJlU(28652));
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(32482))
				{
					cellText = keywordView.PCPrice.ToString(StringResources.StringTable.F0bxDjJJlU(28652));
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(32426))
				{
					cellText = keywordView.PriceRatio.ToString(StringResources.StringTable.F0bxDjJJlU(28652));
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(32450))
				{
					// The current PC rank is taken as the view's ready-made text and is not
					// reformatted here. The mobile rank column below works the same way.
					cellText = keywordView.ShowPCRankCur;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(48902))
				{
					cellText = keywordView.InitMBPrice.ToString(StringResources.StringTable.F0bxDjJJlU(28652));
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(48936))
				{
					cellText = keywordView.MBPrice.ToString(StringResources.StringTable.F0bxDjJJlU(28652));
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(38662))
				{
					cellText = keywordView.ShowMBRankCur;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(48962))
				{
					cellText = EnumExtensions.GetAttachBinderData(keywordView.Ways);
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(48974))
				{
					cellText = EnumExtensions.GetAttachBinderData(keywordView.Type);
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(48986))
				{
					// Reuses the position-change text worked out before the loop, so this column
					// shows one of two strings or nothing.
					cellText = positionText;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(49016))
				{
					DateTime finishDate = keywordView.FinishDate;
					string finishDateText;
					// Both default(DateTime), which is 0001-01-01 00:00, and exactly 1800-01-01
					// 00:00 count as no finish date and give an empty cell. DateTime equality
					// compares ticks only, so 1800-01-01 12:00 does not match and is formatted
					// with the table's format string.
					if (!(finishDate == default(DateTime)) && !(keywordView.FinishDate == new DateTime(1800, 1, 1)))
					{
						finishDateText = keywordView.FinishDate.ToString(StringResources.StringTable.F0bxDjJJlU(49342));
					}
					else
					{
						finishDateText = "";
					}
					cellText = finishDateText;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(14770))
				{
					// Pause, OnlineStatus and MatchType are stored as numbers and cast to their
					// ShenmaEnum types before conversion. A C# cast does not check that the number
					// names a defined member.
					cellText = EnumExtensions.GetAttachBinderData((Pro.Model.Enum.ShenmaEnum.PauseStatus)keywordView.Pause);
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(38510))
				{
					cellText = EnumExtensions.GetAttachBinderData((Pro.Model.Enum.ShenmaEnum.OnlineStatus)keywordView.OnlineStatus);
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(32500))
				{
					cellText = keywordView.PCQuality.ToString();
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(49040))
				{
					cellText = keywordView.MBQuality.ToString();
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(49070))
				{
					// String properties are copied unchanged. A null value becomes an empty cell,
					// because concatenating null with the separator yields just the separator.
					cellText = keywordView.FolderName;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(49094))
				{
					cellText = EnumExtensions.GetAttachBinderData((Pro.Model.Enum.ShenmaEnum.MatchType)keywordView.MatchType);
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(16388))
				{
					// Group, plan and account names are likewise copied unchanged from the view,
					// like the folder name above.
					cellText = keywordView.GroupName;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(16410))
				{
					cellText = keywordView.PlanName;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(49116))
				{
					cellText = keywordView.AccountName;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(49142))
				{
					// The ad URL and visit URL columns are written without quoting or escaping.
					// Text that contains the separator string therefore adds extra fields to the
					// row.
					cellText = keywordView.PreAdUrl;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(49162))
				{
					cellText = keywordView.LastAdUrl;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(49184))
				{
					cellText = keywordView.FirstAdUrl;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(49208))
				{
					cellText = keywordView.Visiturl;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(49228))
				{
					cellText = keywordView.SecAdUrl;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(49248))
				{
					cellText = keywordView.ThdAdUrl;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(49268))
				{
					cellText = keywordView.FourAdUrl;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(49290))
				{
					cellText = keywordView.FifAdUrl;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(32562))
				{
					cellText = keywordView.MobileVisiturl;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(30784))
				{
					cellText = keywordView.Conv.ToString();
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(30796))
				{
					// Conversion cost is formatted with its own table key (16106), separate from
					// the price columns, so its format can be changed on its own.
					cellText = keywordView.ConvCost.ToString(StringResources.StringTable.F0bxDjJJlU(16106));
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(30816))
				{
					// The conversion-tracking columns from here on read ready-made Show* text
					// properties of the view, so this method formats none of those numbers itself.
					cellText = keywordView.ShowConversation;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(30844))
				{
					cellText = keywordView.ShowSumConversation;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(30878))
				{
					cellText = keywordView.ShowCustomer;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(30898))
				{
					cellText = keywordView.ShowSumCustomer;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(30924))
				{
					cellText = keywordView.ShowMessage;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(30942))
				{
					cellText = keywordView.ShowSumMessage;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(30966))
				{
					cellText = keywordView.ShowConversationCost;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31002))
				{
					cellText = keywordView.ShowSumConversationCost;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31044))
				{
					cellText = keywordView.ShowCustomerCost;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31072))
				{
					cellText = keywordView.ShowSumCustomerCost;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31106))
				{
					cellText = keywordView.ShowMessageCost;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31132))
				{
					cellText = keywordView.ShowSumMessageCost;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31164))
				{
					cellText = keywordView.ShowItr;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31174))
				{
					cellText = keywordView.ShowCar;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31184))
				{
					cellText = keywordView.ShowWsr;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31212))
				{
					// The branches here are not in ascending key order (31212, 31230, 31296,
					// 31320, 31256). Matching is by equality, so the order only matters if two
					// keys returned equal strings.
					cellText = keywordView.ShowClickWx;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31230))
				{
					cellText = keywordView.ShowClickWxCost;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31296))
				{
					cellText = keywordView.ShowClickBtnWx;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31320))
				{
					cellText = keywordView.ShowClickBtnWxCost;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31256))
				{
					cellText = keywordView.ShowCopyWx;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31272))
				{
					cellText = keywordView.ShowCopyWxCost;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31352))
				{
					cellText = keywordView.ShowOpenWx;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31368))
				{
					cellText = keywordView.ShowOpenWxCost;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31392))
				{
					cellText = keywordView.ShowScanWx;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31408))
				{
					cellText = keywordView.ShowScanWxCost;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31432))
				{
					cellText = keywordView.ShowSubmit;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31448))
				{
					cellText = keywordView.ShowSubmitCost;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31472))
				{
					cellText = keywordView.ShowPhone;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31486))
				{
					cellText = keywordView.ShowPhoneCost;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31508))
				{
					cellText = keywordView.ShowDownload;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31528))
				{
					cellText = keywordView.ShowDownloadCost;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31556))
				{
					cellText = keywordView.ShowRegister;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31576))
				{
					cellText = keywordView.ShowRegisterCost;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31604))
				{
					cellText = keywordView.ShowLogin;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31618))
				{
					cellText = keywordView.ShowLoginCost;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31640))
				{
					cellText = keywordView.ShowDialogue;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31660))
				{
					cellText = keywordView.ShowDialogueCost;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31688))
				{
					cellText = keywordView.ShowCart;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31700))
				{
					cellText = keywordView.ShowCartCost;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31720))
				{
					cellText = keywordView.ShowOrder;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31734))
				{
					cellText = keywordView.ShowOrderCost;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31756))
				{
					cellText = keywordView.ShowPayment;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31774))
				{
					cellText = keywordView.ShowPaymentCost;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31800))
				{
					cellText = keywordView.ShowSignup;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31816))
				{
					cellText = keywordView.ShowSignupCost;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31840))
				{
					cellText = keywordView.ShowActivity;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31860))
				{
					cellText = keywordView.ShowActivityCost;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31888))
				{
					cellText = keywordView.ShowTConv1;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31904))
				{
					cellText = keywordView.ShowTConv1Cost;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31928))
				{
					cellText = keywordView.ShowTConv2;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31944))
				{
					cellText = keywordView.ShowTConv2Cost;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31968))
				{
					cellText = keywordView.ShowTConv3;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(31984))
				{
					cellText = keywordView.ShowTConv3Cost;
				}
				else if (columnName == StringResources.StringTable.F0bxDjJJlU(49310))
				{
					// ReplaceKeyword is the last branch checked. A column name that reaches past
					// it keeps the empty cellText.
					cellText = keywordView.ReplaceKeyword;
				}
				// Each cell, including the last, is followed by the separator, so a row of n
				// columns holds n separators. For example, columns [keyword, unmatched] with
				// Keyword "abc" give "abc", then the separator, then the separator again.
				stringBuilder.Append(cellText + StringResources.StringTable.F0bxDjJJlU(49384));
			}
			// The trailing separator after the last cell is not trimmed before the text is
			// returned.
			return stringBuilder.ToString();
		}
	}
}
