/*
 * Builds the choices for the word editor's range drop-down. One method reads the window's
 * MDataType and returns a new list of MyItem entries. Each entry pairs the label shown to the user
 * with an array of enum fields that the choice covers. Single-field choices carry a one-element
 * array, while combined choices, such as the 全部 entry, carry several. Which enum type fills the
 * arrays depends on the branch taken, and a data type with no case gets an empty list.
 */
#region using...

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Pro.Common;
using Pro.Model.Common;
using Pro.Model.Shenma;
using Pro.ProjectInterfaces;

#endregion

namespace Pro.ProShenma.Editor.Advanced.View {
    using Model = Pro.Model;
    /// <summary>
    /// 文字编辑器
    /// </summary>
    public partial class WordEditor : FixedWindow {
        /// <summary>
        /// 文字范围下拉框数据源
        /// </summary>
        /// <returns></returns>
        private List<MyItem> GetComboxSourceWordRange() {
            // A new list is built on each call, so a caller that binds or changes the result does
            // not affect what a later call returns.
            List<MyItem> items = new List<MyItem>();

            // Only the data types listed below produce entries. Any other MDataType value falls
            // through the switch without a default branch and yields an empty list, so a data type
            // that needs choices must have its own case here.
            switch (MDataType) {
                //联系方式
                case Model.Enum.DataType.Ephone:
                    // Ephone has a single choice, so its drop-down holds one entry that targets
                    // only EPhone.电话号码.
                    items.Add(new MyItem() { Text = "电话号码", Value = new[] { EPhone.电话号码 } });
                    break;

                //创意
                case Model.Enum.DataType.幻灯片:
                    // Entries are appended in the order of these Add calls, so reordering the
                    // calls reorders the list that is returned.
                    items.Add(new MyItem() { Text = "标题", Value = new[] { EAdvancedGolden.标题 } });
                    items.Add(new MyItem() { Text = "描述", Value = new[] { EAdvancedGolden.描述 } });
                    items.Add(new MyItem() { Text = "IOS下载地址", Value = new[] { EAdvancedGolden.IOS应用下载地址 } });
                    items.Add(new MyItem() { Text = "Android下载地址", Value = new[] { EAdvancedGolden.Android应用下载地址 } });
                    // A combined choice puts several members of the same enum in one Value array.
                    // For example, this entry selects both download addresses, which is two fields
                    // at once.
                    items.Add(new MyItem() { Text = "IOS地址和Android地址", Value = new[] { EAdvancedGolden.IOS应用下载地址, EAdvancedGolden.Android应用下载地址 } });
                    items.Add(new MyItem() { Text = "访问URL", Value = new[] { EAdvancedGolden.访问URL } });
                    items.Add(new MyItem() { Text = "显示URL", Value = new[] { EAdvancedGolden.显示URL } });
                    items.Add(new MyItem() { Text = "访问URL和显示URL", Value = new[] { EAdvancedGolden.访问URL, EAdvancedGolden.显示URL } });
                    // The 全部 entry lists all six EAdvancedGolden fields named by the entries
                    // above. A field added to one of those entries has to be added here too, or
                    // the full set will leave it out.
                    items.Add(new MyItem() { Text = "全部", Value = new[] { EAdvancedGolden.标题, EAdvancedGolden.描述, EAdvancedGolden.访问URL, EAdvancedGolden.显示URL, EAdvancedGolden.IOS应用下载地址, EAdvancedGolden.Android应用下载地址 } });
                    break;
                //创意
                case Model.Enum.DataType.图片:
                    // The 图片 branch uses EAdvancedImgLink, so its Value arrays hold a different
                    // enum type from the 幻灯片 branch. Code that reads Value has to match the enum
                    // type to the current MDataType.
                    items.Add(new MyItem() { Text = "标题", Value = new[] { EAdvancedImgLink.标题 } });
                    items.Add(new MyItem() { Text = "描述", Value = new[] { EAdvancedImgLink.描述 } });
                    items.Add(new MyItem() { Text = "访问URL", Value = new[] { EAdvancedImgLink.访问URL } });
                    items.Add(new MyItem() { Text = "显示URL", Value = new[] { EAdvancedImgLink.显示URL } });
                    items.Add(new MyItem() { Text = "访问URL和显示URL", Value = new[] { EAdvancedImgLink.访问URL, EAdvancedImgLink.显示URL } });
                    // Each sub-link name and its URL are separate choices, and no entry pairs a
                    // name with its URL.
                    items.Add(new MyItem() { Text = "子链1", Value = new[] { EAdvancedImgLink.子链1 } });
                    items.Add(new MyItem() { Text = "子链1URL", Value = new[] { EAdvancedImgLink.子链1URL } });
                    items.Add(new MyItem() { Text = "子链2", Value = new[] { EAdvancedImgLink.子链2 } });
                    items.Add(new MyItem() { Text = "子链2URL", Value = new[] { EAdvancedImgLink.子链2URL } });
                    // 全部 covers all eight fields, with both sub-link names placed before both
                    // sub-link URLs rather than in the name-then-URL order of the entries above.
                    items.Add(new MyItem() { Text = "全部", Value = new[] { EAdvancedImgLink.标题, EAdvancedImgLink.描述, EAdvancedImgLink.访问URL, EAdvancedImgLink.显示URL, EAdvancedImgLink.子链1, EAdvancedImgLink.子链2, EAdvancedImgLink.子链1URL, EAdvancedImgLink.子链2URL } });
                    break;
                //创意
                case Model.Enum.DataType.应用APP:
                    // The 应用APP list starts with the APP name entry, which maps to
                    // EAdvancedAPP.推荐APP名称.
                    items.Add(new MyItem() { Text = "APP名称", Value = new[] { EAdvancedAPP.推荐APP名称 } });
                    items.Add(new MyItem() { Text = "标题", Value = new[] { EAdvancedAPP.标题 } });
                    items.Add(new MyItem() { Text = "描述", Value = new[] { EAdvancedAPP.描述 } });
                    items.Add(new MyItem() { Text = "IOS下载地址", Value = new[] { EAdvancedAPP.IOS应用下载地址 } });
                    items.Add(new MyItem() { Text = "Android下载地址", Value = new[] { EAdvancedAPP.Android应用下载地址 } });
                    items.Add(new MyItem() { Text = "IOS地址和Android地址", Value = new[] { EAdvancedAPP.IOS应用下载地址, EAdvancedAPP.Android应用下载地址 } });
                    // The labels read 默认访问URL and 默认显示URL, but the enum members are plain 访问URL
                    // and 显示URL. The label is only display text, and Value alone decides which
                    // fields are covered.
                    items.Add(new MyItem() { Text = "默认访问URL", Value = new[] { EAdvancedAPP.访问URL } });
                    items.Add(new MyItem() { Text = "默认显示URL", Value = new[] { EAdvancedAPP.显示URL } });
                    items.Add(new MyItem() { Text = "默认访问URL和显示URL", Value = new[] { EAdvancedAPP.访问URL, EAdvancedAPP.显示URL } });
                    items.Add(new MyItem() { Text = "全部", Value = new[] { EAdvancedAPP.推荐APP名称, EAdvancedAPP.标题, EAdvancedAPP.描述, EAdvancedAPP.访问URL, EAdvancedAPP.显示URL, EAdvancedAPP.IOS应用下载地址, EAdvancedAPP.Android应用下载地址 } });
                    break;
                //创意
                case Model.Enum.DataType.图文:
                    items.Add(new MyItem() { Text = "标题", Value = new[] { EAdvancedCss.标题 } });
                    items.Add(new MyItem() { Text = "描述一", Value = new[] { EAdvancedCss.描述一 } });
                    items.Add(new MyItem() { Text = "描述二", Value = new[] { EAdvancedCss.描述二 } });
                    items.Add(new MyItem() { Text = "描述三", Value = new[] { EAdvancedCss.描述三 } });
                    items.Add(new MyItem() { Text = "电话", Value = new[] { EAdvancedCss.电话 } });
                    items.Add(new MyItem() { Text = "默认访问URL", Value = new[] { EAdvancedCss.访问URL } });
                    items.Add(new MyItem() { Text = "默认显示URL", Value = new[] { EAdvancedCss.显示URL } });
                    items.Add(new MyItem() { Text = "默认访问URL和显示URL", Value = new[] { EAdvancedCss.访问URL, EAdvancedCss.显示URL } });
                    // 全部 holds seven fields. Its array order differs from the entry order above,
                    // because 描述三 and 电话 come after the two URLs.
                    items.Add(new MyItem() { Text = "全部", Value = new[] { EAdvancedCss.标题, EAdvancedCss.描述一, EAdvancedCss.描述二, EAdvancedCss.访问URL, EAdvancedCss.显示URL, EAdvancedCss.描述三, EAdvancedCss.电话 } });
                    break;
                //创意
                case Model.Enum.DataType.APP:
                    items.Add(new MyItem() { Text = "APP名称", Value = new[] { EAPP.推荐APP名称 } });
                    items.Add(new MyItem() { Text = "IOS下载地址", Value = new[] { EAPP.IOS应用下载地址 } });
                    items.Add(new MyItem() { Text = "Android下载地址", Value = new[] { EAPP.Android应用下载地址 } });
                    items.Add(new MyItem() { Text = "Android应用详情地址", Value = new[] { EAPP.Android应用详情地址 } });
                    // APP has two multi-field choices. 全部地址链接 groups the three address fields
                    // without the name, and 全部 adds 推荐APP名称 in front for four fields.
                    items.Add(new MyItem() { Text = "全部地址链接", Value = new[] { EAPP.IOS应用下载地址, EAPP.Android应用下载地址, EAPP.Android应用详情地址 } });
                    items.Add(new MyItem() { Text = "全部", Value = new[] { EAPP.推荐APP名称, EAPP.IOS应用下载地址, EAPP.Android应用下载地址, EAPP.Android应用详情地址 } });
                    break;
                //创意
                case Model.Enum.DataType.子Link:
                    items.Add(new MyItem() { Text = "子链一名称", Value = new[] { ESublink.子链一名称 } });
                    items.Add(new MyItem() { Text = "子链二名称", Value = new[] { ESublink.子链二名称 } });
                    items.Add(new MyItem() { Text = "子链三名称", Value = new[] { ESublink.子链三名称 } });
                    items.Add(new MyItem() { Text = "子链四名称", Value = new[] { ESublink.子链四名称 } });
                    // The 子Link branch offers two group choices, all four names here and all four
                    // URLs after the single-URL entries.
                    items.Add(new MyItem() { Text = "全部子链名称", Value = new[] { ESublink.子链一名称, ESublink.子链二名称, ESublink.子链三名称, ESublink.子链四名称 } });
                    items.Add(new MyItem() { Text = "子链一URL", Value = new[] { ESublink.子链一URL } });
                    items.Add(new MyItem() { Text = "子链二URL", Value = new[] { ESublink.子链二URL } });
                    items.Add(new MyItem() { Text = "子链三URL", Value = new[] { ESublink.子链三URL } });
                    items.Add(new MyItem() { Text = "子链四URL", Value = new[] { ESublink.子链四URL } });
                    items.Add(new MyItem() { Text = "全部子链URL", Value = new[] { ESublink.子链一URL, ESublink.子链二URL, ESublink.子链三URL, ESublink.子链四URL } });
                    // 全部 joins both groups, for eight fields in total.
                    items.Add(new MyItem() { Text = "全部", Value = new[] { ESublink.子链一名称, ESublink.子链二名称, ESublink.子链三名称, ESublink.子链四名称, ESublink.子链一URL, ESublink.子链二URL, ESublink.子链三URL, ESublink.子链四URL } });
                    break;
                //创意
                case Model.Enum.DataType.普通创意:
                    items.Add(new MyItem() { Text = "标题", Value = new[] { EIdea.标题 } });
                    items.Add(new MyItem() { Text = "描述一", Value = new[] { EIdea.描述一 } });
                    // Of the descriptions, 普通创意 offers only 描述一, and the 标题和描述 entry pairs it with
                    // the title.
                    items.Add(new MyItem() { Text = "标题和描述", Value = new[] { EIdea.标题, EIdea.描述一 } });
                    items.Add(new MyItem() { Text = "默认访问URL", Value = new[] { EIdea.访问URL } });
                    items.Add(new MyItem() { Text = "默认显示URL", Value = new[] { EIdea.显示URL } });
                    items.Add(new MyItem() { Text = "默认访问URL和显示URL", Value = new[] { EIdea.访问URL, EIdea.显示URL } });
                    items.Add(new MyItem() { Text = "全部", Value = new[] { EIdea.标题, EIdea.描述一, EIdea.访问URL, EIdea.显示URL } });
                    break;
                //关键词
                case Model.Enum.DataType.Word:
                    items.Add(new MyItem() { Text = "关键词名称", Value = new[] { EKeyWord.关键词 } });
                    items.Add(new MyItem() { Text = "访问URL", Value = new[] { EKeyWord.访问URL } });
                    // Keyword ranges cover two fields, so 全部 is simply both of them.
                    items.Add(new MyItem() { Text = "全部", Value = new[] { EKeyWord.关键词, EKeyWord.访问URL } });
                    break;
                //单元级推广
                case Model.Enum.DataType.Group:
                    // Group and Plan each expose a single name field, so their lists have one
                    // entry and no 全部 choice.
                    items.Add(new MyItem() { Text = "推广单元名称", Value = new[] { EGroup.推广单元名称 } });
                    break;
                case Model.Enum.DataType.Plan:
                    items.Add(new MyItem() { Text = "推广计划名称", Value = new[] { EPlan.推广计划名称 } });
                    break;
            }
            // The list is empty when MDataType matched no case, so a caller that binds it should
            // be ready for a drop-down with no entries.
            return items;
        }
    }
}
