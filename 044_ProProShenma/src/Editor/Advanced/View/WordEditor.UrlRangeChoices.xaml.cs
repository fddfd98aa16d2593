/*
 * Builds the list of URL columns a user can pick as a range in the word editor, based on which
 * kind of grid data MDataType says is being edited. Each choice pairs a display label with an
 * array of one or more enum members. An array with several members lets one pick cover several URL
 * columns at once. A new list is built on each call, and a data type with no case in the switch
 * gets an empty list.
 */
using System.Collections.Generic;
using System.Windows;
using Pro.Model.Common;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using Pro.ProjectInterfaces;

namespace Pro.ProShenma.Editor.Advanced.View
{
    public partial class WordEditor : FixedWindow
    {
        /// <summary>
        /// Returns the choices in the order they are added, so that order is the order they appear.
        /// Single-column choices come first in each group, followed by choices that combine them,
        /// such as both download addresses or access plus display URL.
        /// </summary>
        List<MyItem> GetComboxSourceUrlRange()
        {
            // Starts empty, so any MDataType value not matched below, for example a type with no
            // URL columns, returns zero choices rather than null.
            List<MyItem> result = new List<MyItem>();
            // The switch has no default branch. A new DataType value will silently produce an
            // empty list until a case is added here.
            switch (MDataType)
            {
                // Each grid's choices are of its own column enum, as the URL save handler reads
                // them (黄金地带 EAdvancedGolden, APP强样式 EAdvancedAPP, 推广APP EAPP).
                case DataType.AdvancedGolden:
                    // Each Value is an array even for a single column, so the reader can treat
                    // every choice the same way by looping over its members.
                    result.Add(new MyItem()
                    {
                        Text = "IOS下载地址",
                        Value = new[] { EAdvancedGolden.IOSDownloadUrl }
                    });
                    result.Add(new MyItem()
                    {
                        Text = "Android下载地址",
                        Value = new[] { EAdvancedGolden.AndDownloadUrl }
                    });
                    // This combined choice repeats the two members of the two items above it in
                    // the same order, iOS first then Android. Picking it targets both download
                    // columns together.
                    result.Add(new MyItem()
                    {
                        Text = "IOS地址和Android地址",
                        Value = new[] { EAdvancedGolden.IOSDownloadUrl, EAdvancedGolden.AndDownloadUrl }
                    });
                    result.Add(new MyItem()
                    {
                        Text = "访问URL",
                        Value = new[] { EAdvancedGolden.AccessUrl }
                    });
                    result.Add(new MyItem()
                    {
                        Text = "显示URL",
                        Value = new[] { EAdvancedGolden.DispUrl }
                    });
                    result.Add(new MyItem()
                    {
                        Text = "访问URL和显示URL",
                        Value = new[] { EAdvancedGolden.AccessUrl, EAdvancedGolden.DispUrl }
                    });
                    // The nine sublink choices cover groups 1 to 3 with positions 1 to 3 each, for
                    // example 2-3 maps to Link_Sublink23Url. There is no combined choice for them,
                    // so each sublink URL is picked on its own.
                    result.Add(new MyItem()
                    {
                        Text = "子链1-1URL",
                        Value = new[] { EAdvancedGolden.Link_Sublink11Url }
                    });
                    result.Add(new MyItem()
                    {
                        Text = "子链1-2URL",
                        Value = new[] { EAdvancedGolden.Link_Sublink12Url }
                    });
                    result.Add(new MyItem()
                    {
                        Text = "子链1-3URL",
                        Value = new[] { EAdvancedGolden.Link_Sublink13Url }
                    });
                    result.Add(new MyItem()
                    {
                        Text = "子链2-1URL",
                        Value = new[] { EAdvancedGolden.Link_Sublink21Url }
                    });
                    result.Add(new MyItem()
                    {
                        Text = "子链2-2URL",
                        Value = new[] { EAdvancedGolden.Link_Sublink22Url }
                    });
                    result.Add(new MyItem()
                    {
                        Text = "子链2-3URL",
                        Value = new[] { EAdvancedGolden.Link_Sublink23Url }
                    });
                    result.Add(new MyItem()
                    {
                        Text = "子链3-1URL",
                        Value = new[] { EAdvancedGolden.Link_Sublink31Url }
                    });
                    result.Add(new MyItem()
                    {
                        Text = "子链3-2URL",
                        Value = new[] { EAdvancedGolden.Link_Sublink32Url }
                    });
                    result.Add(new MyItem()
                    {
                        Text = "子链3-3URL",
                        Value = new[] { EAdvancedGolden.Link_Sublink33Url }
                    });
                    // The golden grid ends with 15 choices: three download, three access/display
                    // and nine sublink.
                    break;
                // The image-link grid has no download columns. Its five choices are access,
                // display, both, and the two target URLs, which are single-only with no combined
                // entry.
                case DataType.ImgLink:
                    result.Add(new MyItem()
                    {
                        Text = "访问URL",
                        Value = new[] { EAdvancedImgLink.AccessUrl }
                    });
                    result.Add(new MyItem()
                    {
                        Text = "显示URL",
                        Value = new[] { EAdvancedImgLink.DispUrl }
                    });
                    result.Add(new MyItem()
                    {
                        Text = "访问URL和显示URL",
                        Value = new[] { EAdvancedImgLink.AccessUrl, EAdvancedImgLink.DispUrl }
                    });
                    // Target1Url and Target2Url are offered only one at a time. No choice here
                    // selects both.
                    result.Add(new MyItem()
                    {
                        Text = "目标网址1",
                        Value = new[] { EAdvancedImgLink.Target1Url }
                    });
                    result.Add(new MyItem()
                    {
                        Text = "目标网址2",
                        Value = new[] { EAdvancedImgLink.Target2Url }
                    });
                    break;
                // These mirror the first six golden choices, download then access/display, but use
                // EAdvancedAPP members. An EAdvancedGolden value would not fit this grid's
                // columns.
                case DataType.AdvancedAPP:
                    result.Add(new MyItem()
                    {
                        Text = "IOS下载地址",
                        Value = new[] { EAdvancedAPP.IOSDownloadUrl }
                    });
                    result.Add(new MyItem()
                    {
                        Text = "Android下载地址",
                        Value = new[] { EAdvancedAPP.AndDownloadUrl }
                    });
                    result.Add(new MyItem()
                    {
                        Text = "IOS地址和Android地址",
                        Value = new[] { EAdvancedAPP.IOSDownloadUrl, EAdvancedAPP.AndDownloadUrl }
                    });
                    result.Add(new MyItem()
                    {
                        Text = "默认访问URL",
                        Value = new[] { EAdvancedAPP.AccessUrl }
                    });
                    result.Add(new MyItem()
                    {
                        Text = "默认显示URL",
                        Value = new[] { EAdvancedAPP.DispUrl }
                    });
                    result.Add(new MyItem()
                    {
                        Text = "默认访问URL和显示URL",
                        Value = new[] { EAdvancedAPP.AccessUrl, EAdvancedAPP.DispUrl }
                    });
                    break;
                // The CSS grid offers only access, display, and the pair of both, three choices in
                // all.
                case DataType.CSS:
                    result.Add(new MyItem()
                    {
                        Text = "默认访问URL",
                        Value = new[] { EAdvancedCss.AccessUrl }
                    });
                    result.Add(new MyItem()
                    {
                        Text = "默认显示URL",
                        Value = new[] { EAdvancedCss.DispUrl }
                    });
                    result.Add(new MyItem()
                    {
                        Text = "默认访问URL和显示URL",
                        Value = new[] { EAdvancedCss.AccessUrl, EAdvancedCss.DispUrl }
                    });
                    break;
                // Sublinks here are numbered one to four within a single group, unlike the
                // three-by-three grid used for golden.
                case DataType.Link:
                    result.Add(new MyItem()
                    {
                        Text = "子链一URL",
                        Value = new[] { ESublink.SL1Url }
                    });
                    result.Add(new MyItem()
                    {
                        Text = "子链二URL",
                        Value = new[] { ESublink.SL2Url }
                    });
                    result.Add(new MyItem()
                    {
                        Text = "子链三URL",
                        Value = new[] { ESublink.SL3Url }
                    });
                    result.Add(new MyItem()
                    {
                        Text = "子链四URL",
                        Value = new[] { ESublink.SL4Url }
                    });
                    // This choice lists all four sublink columns in order SL1 to SL4, so one pick
                    // applies to every sublink URL.
                    result.Add(new MyItem()
                    {
                        Text = "全部子链URL",
                        Value = new[] { ESublink.SL1Url, ESublink.SL2Url, ESublink.SL3Url, ESublink.SL4Url }
                    });
                    break;
                // The promoted app grid has three URL columns and no access/display pair. There
                // are four choices: each column alone, then all three.
                case DataType.APP:
                    result.Add(new MyItem()
                    {
                        Text = "IOS下载地址",
                        Value = new[] { EAPP.IOSDownloadUrl }
                    });
                    result.Add(new MyItem()
                    {
                        Text = "Android下载地址",
                        Value = new[] { EAPP.AndDownloadUrl }
                    });
                    // AndAppUrl is separate from AndDownloadUrl. Picking the Android download
                    // address does not touch this column.
                    result.Add(new MyItem()
                    {
                        Text = "Android应用详情地址",
                        Value = new[] { EAPP.AndAppUrl }
                    });
                    // The all-addresses choice lists the same three members as the single choices
                    // above it, in the same order.
                    result.Add(new MyItem()
                    {
                        Text = "全部地址链接",
                        Value = new[] { EAPP.IOSDownloadUrl, EAPP.AndDownloadUrl, EAPP.AndAppUrl }
                    });
                    break;
                // Creative rows get the same three access/display choices as the CSS grid, but
                // typed as EIdea members.
                case DataType.ShenmaIdea:
                    result.Add(new MyItem()
                    {
                        Text = "默认访问URL",
                        Value = new[] { EIdea.AccessUrl }
                    });

                    result.Add(new MyItem()
                    {
                        Text = "默认显示URL",
                        Value = new[] { EIdea.DispUrl }
                    });

                    result.Add(new MyItem()
                    {
                        Text = "默认访问URL和显示URL",
                        Value = new[] { EIdea.AccessUrl, EIdea.DispUrl }
                    });
                    break;
                // Keyword rows expose one URL column, so the list holds a single choice, and its
                // label maps to EKeyWord.TargetUrl.
                case DataType.Word:
                    result.Add(new MyItem()
                    {
                        Text = "访问URL",
                        Value = new[] { EKeyWord.TargetUrl }
                    });
                    break;
            }
            // The list is returned as built, with no sorting or removal of duplicates. A column
            // that appears in both a single and a combined choice stays listed in both.
            return result;
        }
    }
}
