/*
 * Builds read-only previews of ad creatives inside a WPF TextBlock by clearing its Inlines and
 * then appending Runs and Hyperlinks in display order. SetDisplay lays out a title, descriptions
 * and a URL for one of four preview flags. SetSublinkDisplay first looks up the group's creative
 * through BIdea with the current DB key, then adds up to five sublinks beneath it. Both send text
 * through DisplayTitle or DisplayDes, which split out {…} segments to colour them red, and through
 * the URL helpers, which turn a visit URL into a link opened by hyperl_Click. Line breaks are
 * plain "\r\n" strings added between sections, so the order of Add calls is the visual order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Pro.Model.Shenma;
using Pro.Model;
using Pro.Bll.Shenma;
using Pro.Common;
using Pro.Bll;
using System.Diagnostics;

namespace Pro.ProShenma.CommonClass
{
    public class IdeaDisplayHelper
    {
        /// <summary>
        /// 设置创意预览 
        /// </summary>
        /// <param name="Flag"></param>
        /// <param name="Title"></param>
        /// <param name="Des1"></param>
        /// <param name="Des2"></param>
        /// <param name="VisitUrl"></param>
        /// <param name="ShowUrl"></param>
        /// <param name="MobileVisitUrl"></param>
        /// <param name="MobileShowUrl"></param>
        /// <param name="ViewControl"></param>
        public static void SetDisplay(PreviewFlag Flag, string Title, string Des1, string Des2, string VisitUrl, string ShowUrl, string MobileVisitUrl, string MobileShowUrl, TextBlock ViewControl)
        {
            // Each call rebuilds the preview from scratch, and Width goes back to NaN (auto size)
            // so that a fixed width set by an earlier Right preview does not carry over.
            ViewControl.Inlines.Clear();
            ViewControl.Width = double.NaN;
            // The title comes first for every flag and is skipped when empty, so a preview can
            // start directly with a line break and a description.
            if (!string.IsNullOrEmpty(Title))
            {
                DisplayTitle(Title, ViewControl);
            }

            // In Pc mode both descriptions share one line after the title, because Des2 is added
            // without a break, and the show URL gets a line of its own.
            if (Flag == PreviewFlag.Pc)
            {
                if (!string.IsNullOrEmpty(Des1))
                {
                    ViewControl.Inlines.Add("\r\n");
                    DisplayDes(Des1, ViewControl);
                }
                if (!string.IsNullOrEmpty(Des2))
                {
                    DisplayDes(Des2, ViewControl);
                }

                if (!string.IsNullOrEmpty(ShowUrl))
                {
                    ViewControl.Inlines.Add("\r\n");
                    DisplayUrl(ShowUrl, VisitUrl, ViewControl);
                }
            }
            // LeftLink shows only Des1, and the URL link follows it on the same line because no
            // line break is added before DisplayUrl.
            if (Flag == PreviewFlag.LeftLink)
            {
                if (!string.IsNullOrEmpty(Des1))
                {
                    ViewControl.Inlines.Add("\r\n");
                    DisplayDes(Des1, ViewControl);
                }

                if (!string.IsNullOrEmpty(ShowUrl))
                {
                    DisplayUrl(ShowUrl, VisitUrl, ViewControl);
                }
            }

            if (Flag == PreviewFlag.Right)
            {
                if (!string.IsNullOrEmpty(Des1))
                {
                    ViewControl.Inlines.Add("\r\n");
                    // The preview is narrowed to a fixed 265 units only when Des1 is present;
                    // without Des1 the width stays auto.
                    ViewControl.Width = 265;
                    DisplayDes(Des1, ViewControl);
                }

                if (!string.IsNullOrEmpty(ShowUrl))
                {
                    ViewControl.Inlines.Add("\r\n");
                    DisplayUrl(ShowUrl, VisitUrl, ViewControl);

                }
            }


            if (Flag == PreviewFlag.Mobile)
            {
                if (!string.IsNullOrEmpty(Des1))
                {
                    ViewControl.Inlines.Add("\r\n");
                    DisplayDes(Des1, ViewControl);
                }
                if (!string.IsNullOrEmpty(Des2))
                {
                    DisplayDes(Des2, ViewControl);
                }

                // The mobile URLs fall back to the desktop ones independently: with MobileShowUrl
                // empty and MobileVisitUrl set, the desktop ShowUrl is shown but the link opens
                // the mobile visit URL.
                string ShowUrlReal = MobileShowUrl;
                string VisitUrlReal = MobileVisitUrl;
                if (string.IsNullOrEmpty(ShowUrlReal))
                {
                    ShowUrlReal = ShowUrl;
                }
                if (string.IsNullOrEmpty(VisitUrlReal))
                {
                    VisitUrlReal = VisitUrl;
                }
                // No URL line is added when neither show URL is set, even if a visit URL exists,
                // because the link needs text to display.
                if (!string.IsNullOrEmpty(ShowUrlReal))
                {
                    ViewControl.Inlines.Add("\r\n");
                    DisplayMobile(ShowUrlReal, VisitUrlReal, ViewControl);
                }

            }



        }

        /// <summary>
        /// Previews sublinks attached to a creative group: groupuuid selects a row by IDEA_UUID,
        /// and that row's IDEA_GID is then used to fetch the creative whose title, descriptions and
        /// URLs head the preview. des1 to des5 pair by index with desurl1 to desurl5 as sublink
        /// text and target.
        /// </summary>
        public static void SetSublinkDisplay(PreviewFlag Flag, string groupuuid, string des1, string des2, string des3, string des4, string des5, string desurl1, string desurl2, string desurl3, string desurl4, string desurl5, TextBlock ViewControl)
        {

            SqlWhere where = new SqlWhere();
            where.ColumnName = EIdea.IDEA_UUID.ToString();
            where.Connection = ConnectionSign.AND;
            where.Search = SearchSign.E;
            where.Value = groupuuid;

            // ExecuteScalar yields the IDEA_GID of the matching row, or null when no row matches,
            // in which case the placeholders below are kept.
            object obj = BIdea.ExecuteScalar(ShenmaGlobal.CurrentDBKey, EIdea.IDEA_GID.ToString(), new List<SqlWhere> { where }, null, null, null);


            // Placeholder title and descriptions shown when no creative is found for the group.
            string titile = "卧龙推广创意标题";
            string des1_1 = "创意描述1";
            string des2_1 = "创意描述2";
            // The default URLs come from the first domain in the current account's JSON domain
            // list, and the fixed host is kept when that list is missing or empty.
            string[] domains = MyJson.Deserialize<string[]>(ShenmaGlobal.CurrentAccount.domains);
            string ProduceUrl1 = "www.Shenma.com";
            if (domains != null && domains.Length > 0)
            {
                ProduceUrl1 = domains[0];
            }
            string visitUrl = ProduceUrl1;
            string showUrl = ProduceUrl1;


            if (obj != null)
            {
                SqlWhere wherew = new SqlWhere();
                wherew.ColumnName = EIdea.IDEA_GID.ToString();
                wherew.Connection = ConnectionSign.AND;
                wherew.Search = SearchSign.E;
                wherew.Value = obj.ToString();


                // Only the first creative in the group is used; its fields replace all five
                // defaults even when some are empty, and an empty one is then simply skipped
                // below.
                List<VIdea> IdeaList = BIdea.GetList(ShenmaGlobal.CurrentDBKey, new List<SqlWhere> { wherew }, null, null, null, new EIdea[] { });

                if (IdeaList != null && IdeaList.Count > 0)
                {
                    titile = IdeaList[0].Title;
                    des1_1 = IdeaList[0].Description1;
                    des2_1 = IdeaList[0].Description2;
                    visitUrl = IdeaList[0].VisitUrl;
                    showUrl = IdeaList[0].ShowUrl;

                }
            }






            // The database lookup runs before the control is cleared, so the old preview is
            // replaced in one pass with the resolved values.
            ViewControl.Inlines.Clear();
            if (!string.IsNullOrEmpty(titile))
            {
                DisplayTitle(titile, ViewControl);
            }

            // Extension puts the creative descriptions on one line, then a new line of bulleted
            // sublinks separated by spaces, then the show URL on its own line.
            if (Flag == PreviewFlag.Extension)
            {
                if (!string.IsNullOrEmpty(des1_1))
                {
                    ViewControl.Inlines.Add("\r\n");
                    DisplayDes(des1_1, ViewControl);
                }
                if (!string.IsNullOrEmpty(des2_1))
                {
                    DisplayDes(des2_1, ViewControl);
                }
                // This break is added unconditionally, so the sublink row always starts on a new
                // line even if both descriptions were empty.
                ViewControl.Inlines.Add("\r\n");
                if (!string.IsNullOrEmpty(des1))
                {
                    DisplayExtension(des1, desurl1, ViewControl);
                }
                if (!string.IsNullOrEmpty(des2))
                {
                    DisplayExtension(des2, desurl2, ViewControl);
                }
                if (!string.IsNullOrEmpty(des3))
                {
                    DisplayExtension(des3, desurl3, ViewControl);
                }
                if (!string.IsNullOrEmpty(des4))
                {
                    DisplayExtension(des4, desurl4, ViewControl);
                }
                if (!string.IsNullOrEmpty(des5))
                {
                    DisplayExtension(des5, desurl5, ViewControl);
                }

                if (!string.IsNullOrEmpty(showUrl))
                {
                    ViewControl.Inlines.Add("\r\n");
                    DisplayUrl(showUrl, visitUrl, ViewControl);
                }

            }
            // ExtensionLink puts the URL directly after the title with no line break, shows only
            // the first creative description, and ends with the sublinks without a URL line after
            // them.
            if (Flag == PreviewFlag.ExtensionLink)
            {
                if (!string.IsNullOrEmpty(showUrl))
                {
                    DisplayUrl(showUrl, visitUrl, ViewControl);
                }

                if (!string.IsNullOrEmpty(des1_1))
                {
                    ViewControl.Inlines.Add("\r\n");
                    DisplayDes(des1_1, ViewControl);
                }

                ViewControl.Inlines.Add("\r\n");
                if (!string.IsNullOrEmpty(des1))
                {
                    DisplayExtension(des1, desurl1, ViewControl);
                }
                if (!string.IsNullOrEmpty(des2))
                {
                    DisplayExtension(des2, desurl2, ViewControl);
                }
                if (!string.IsNullOrEmpty(des3))
                {
                    DisplayExtension(des3, desurl3, ViewControl);
                }
                if (!string.IsNullOrEmpty(des4))
                {
                    DisplayExtension(des4, desurl4, ViewControl);
                }
                if (!string.IsNullOrEmpty(des5))
                {
                    DisplayExtension(des5, desurl5, ViewControl);
                }



            }

            // MobileExtension draws sublinks through DisplayMobileExtension, so they appear
            // without the bullet; des1 to des4 are drawn here, and the URL line uses the same link
            // style as DisplayUrl.
            if (Flag == PreviewFlag.MobileExtension)
            {
                if (!string.IsNullOrEmpty(des1_1))
                {
                    ViewControl.Inlines.Add("\r\n");
                    DisplayDes(des1_1, ViewControl);
                }
                if (!string.IsNullOrEmpty(des2_1))
                {
                    DisplayDes(des2_1, ViewControl);
                }
                ViewControl.Inlines.Add("\r\n");
                if (!string.IsNullOrEmpty(des1))
                {
                    DisplayMobileExtension(des1, desurl1, ViewControl);
                }
                if (!string.IsNullOrEmpty(des2))
                {
                    DisplayMobileExtension(des2, desurl2, ViewControl);
                }
                if (!string.IsNullOrEmpty(des3))
                {
                    DisplayMobileExtension(des3, desurl3, ViewControl);
                }
                if (!string.IsNullOrEmpty(des4))
                {
                    DisplayMobileExtension(des4, desurl4, ViewControl);
                }

                if (!string.IsNullOrEmpty(showUrl))
                {
                    ViewControl.Inlines.Add("\r\n");
                    DisplayUrl(showUrl, visitUrl, ViewControl);
                }

            }

        }


        /// <summary>
        /// 清空预览
        /// </summary>
        /// <param name="ViewControl"></param>
        public static void Clear(TextBlock ViewControl)
        {
            // Removes every run and link; Width is left as the last preview set it.
            ViewControl.Inlines.Clear();
        }

        /// <summary>
        /// 标题展示处理
        /// </summary>
        /// <param name="str"></param>
        /// <param name="TextBlockShowView"></param>
        private static void DisplayTitle(string str, TextBlock TextBlockShowView)
        {
            // Splits the title into plain text and {…} segments: plain text builds up in source, a
            // brace segment builds up in represent with both braces, and stringCut holds the inner
            // text. For example "Buy {shoes} now" gives a blue "Buy ", a red "shoes" and a blue "
            // now".
            string source = "";
            string represent = "";
            string stringCut = "";

            for (int i = 0; i < str.Length; i++)
            {
                char temp = str[i];
                if (temp.Equals('{'))
                {
                    represent += temp;
                    // The inner loop scans ahead for a closing brace, and the first '}' ends the
                    // segment, so "{a{b}" yields the red text "a{b".
                    for (int j = i + 1; j < str.Length; j++)
                    {
                        char tempCut = str[j];
                        represent += tempCut;

                        if (tempCut.Equals('}'))
                        {
                            
                            // Stripping the leading '{' and trailing '}' from represent; "{}"
                            // leaves an empty string and so adds no red run.
                            stringCut = represent.Remove(0, 1);
                            stringCut = stringCut.Remove(stringCut.Length - 1, 1);

                            // Pending plain text is flushed before the braced text so the runs
                            // keep their original order.
                            if (!string.IsNullOrEmpty(source))
                            {
                                Display(TextBlockShowView, source, Brushes.Blue);
                            }
                            if (!string.IsNullOrEmpty(stringCut))
                            {
                                Display(TextBlockShowView, stringCut, Brushes.Red);
                            }
                            source = "";
                            stringCut = "";
                            represent = "";
                            // Moving i to the '}' lets the outer loop's i++ resume just after the
                            // segment.
                            i = j;
                            
                            
                            break ;
                        }
                        // Keeping i in step with j means that, if no '}' is found, the outer loop
                        // ends after this pass instead of rescanning the rest of the string.
                        i = j;
                    }
                    
                }
                else
                {
                    source += temp;
                }


            }

            // Trailing plain text is flushed first, then any unclosed segment with its brace, so
            // "A {b" shows a blue "A " followed by a blue "{b".
            if (!string.IsNullOrEmpty(source))
            {
                Display(TextBlockShowView, source, Brushes.Blue);
            }
                if (!string.IsNullOrEmpty(represent))
                {
                    Display(TextBlockShowView, represent, Brushes.Blue);
                }


        }

        /// <summary>
        /// 描述处理
        /// </summary>
        /// <param name="str"></param>
        /// <param name="TextBlockShowView"></param>
        private static void DisplayDes(string str, TextBlock TextBlockShowView)
        {
             // Same brace parsing as DisplayTitle, but plain text and unclosed segments keep the
             // TextBlock's default foreground (a null colour), and only the braced text is red.
             string source = "";
            string represent = "";
            string stringCut = "";

            for (int i = 0; i < str.Length; i++)
            {
                char temp = str[i];
                if (temp.Equals('{'))
                {
                    represent += temp;
                    for (int j = i + 1; j < str.Length; j++)
                    {
                        char tempCut = str[j];
                        represent += tempCut;

                        if (tempCut.Equals('}'))
                        {
                            
                            stringCut = represent.Remove(0, 1);
                            stringCut = stringCut.Remove(stringCut.Length - 1, 1);

                            if (!string.IsNullOrEmpty(source))
                            {
                                Display(TextBlockShowView, source, null);
                            }
                            if (!string.IsNullOrEmpty(stringCut))
                            {
                                Display(TextBlockShowView, stringCut, Brushes.Red);
                            }
                            source = "";
                            stringCut = "";
                            represent = "";
                            i = j;
                            
                            
                            break ;
                        }
                        i = j;
                    }
                    
                }
                else
                {
                    source += temp;
                }


            }

            if (!string.IsNullOrEmpty(source))
            {
                Display(TextBlockShowView, source, null);
            }
                if (!string.IsNullOrEmpty(represent))
                {
                    Display(TextBlockShowView, represent, null);
                }
        }

        /// <summary>
        /// 地址显示处理
        /// </summary>
        /// <param name="showUrl"></param>
        /// <param name="visitUrl"></param>
        /// <param name="ViewControl"></param>
        private static void DisplayUrl(string showUrl, string visitUrl, TextBlock ViewControl)
        {

            if (!string.IsNullOrEmpty(visitUrl))
            {
                if (!visitUrl.StartsWith("http://") && !visitUrl.StartsWith("https://"))
                {
                    visitUrl = "http://" + visitUrl;
                }
            }

            // The link text is the show URL while the visit URL is only the target, so what is
            // displayed and what opens may differ.
            Run rText = new Run(showUrl) { Foreground = Brushes.Green };
            Hyperlink hl = new Hyperlink(rText) { Foreground = Brushes.Green };
            // A visit URL that is not well formed, such as one with spaces, leaves a green link
            // with no target and no click handler attached.
            if (!string.IsNullOrEmpty(visitUrl) && Uri.IsWellFormedUriString(visitUrl, UriKind.RelativeOrAbsolute))
            {
                hl.NavigateUri = new Uri(visitUrl);
                hl.Click += new System.Windows.RoutedEventHandler(hyperl_Click);
            }

            ViewControl.Inlines.Add(hl);


        }

        /// <summary>
        /// 扩展描述处理
        /// </summary>
        /// <param name="Description"></param>
        /// <param name="visitUrl"></param>
        /// <param name="ViewControl"></param>
        private static void DisplayExtension(string Description, string visitUrl, TextBlock ViewControl)
        {

            if (!string.IsNullOrEmpty(visitUrl))
            {
                if (!visitUrl.StartsWith("http://") && !visitUrl.StartsWith("https://"))
                {
                    visitUrl = "http://" + visitUrl;
                }
            }
            // Each sublink is a blue bulleted link followed by five spaces, so consecutive
            // sublinks sit on one line separated by that gap.
            Run rText = new Run("●" + Description) { Foreground = Brushes.Blue };
            Hyperlink hl = new Hyperlink(rText) { Foreground = Brushes.Blue };
            if (!string.IsNullOrEmpty(visitUrl) && Uri.IsWellFormedUriString(visitUrl, UriKind.RelativeOrAbsolute))
            {
                hl.NavigateUri = new Uri(visitUrl);
                hl.Click += new System.Windows.RoutedEventHandler(hyperl_Click);
            }
            ViewControl.Inlines.Add(hl);
            Run run1 = new Run("     ");
            ViewControl.Inlines.Add(run1);
        }

        /// <summary>
        /// 扩展描述处理
        /// </summary>
        /// <param name="Description"></param>
        /// <param name="visitUrl"></param>
        /// <param name="ViewControl"></param>
        private static void DisplayMobileExtension(string Description, string visitUrl, TextBlock ViewControl)
        {

            if (!string.IsNullOrEmpty(visitUrl))
            {
                if (!visitUrl.StartsWith("http://") && !visitUrl.StartsWith("https://"))
                {
                    visitUrl = "http://" + visitUrl;
                }
            }
            // Same as DisplayExtension but without the bullet prefix.
            Run rText = new Run(Description) { Foreground = Brushes.Blue};
            Hyperlink hl = new Hyperlink(rText) { Foreground = Brushes.Blue };
            if (!string.IsNullOrEmpty(visitUrl) && Uri.IsWellFormedUriString(visitUrl, UriKind.RelativeOrAbsolute))
            {
                hl.NavigateUri = new Uri(visitUrl);
                hl.Click += new System.Windows.RoutedEventHandler(hyperl_Click);
            }
            ViewControl.Inlines.Add(hl);
            Run run1 = new Run("     ");
            ViewControl.Inlines.Add(run1);
        }
        /// <summary>
        /// 地址显示处理
        /// </summary>
        /// <param name="showUrl"></param>
        /// <param name="visitUrl"></param>
        /// <param name="ViewControl"></param>
        private static void DisplayMobile(string showUrl, string visitUrl, TextBlock ViewControl)
        {
            if (!string.IsNullOrEmpty(visitUrl))
            {
                if (!visitUrl.StartsWith("http://") && !visitUrl.StartsWith("https://"))
                {
                    visitUrl = "http://" + visitUrl;
                }
            }
            Run rText = new Run(showUrl) { Foreground = Brushes.Green };
            // Setting TextDecorations to null removes the underline that a Hyperlink draws by
            // default, which DisplayUrl keeps.
            Hyperlink hl = new Hyperlink(rText) { TextDecorations = null, Foreground = Brushes.Green };
            if (!string.IsNullOrEmpty(visitUrl) && Uri.IsWellFormedUriString(visitUrl, UriKind.RelativeOrAbsolute))
            {
                hl.NavigateUri = new Uri(visitUrl);
                hl.Click += new System.Windows.RoutedEventHandler(hyperl_Click);
            }
            ViewControl.Inlines.Add(hl);


        }
        /// <summary>
        /// hyperlink超链接点击实现打开对应的网址
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void hyperl_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // The handler is attached only where NavigateUri was set, so it is non-null here;
                // UseShellExecute passes the URL to the system's default handler, and any launch
                // failure is ignored so the preview keeps working.
                Process.Start(new ProcessStartInfo(((Hyperlink)sender).NavigateUri.AbsoluteUri) { UseShellExecute = true });
            }
            catch
            {
            }
        }



        //创意预览显示
        private static void Display(TextBlock TextBlockShowView, string showStr, Brush color)
        {
            //换行符替换处理
            if (showStr.Contains("^"))
            {
                // '^' in creative text marks a line break, so "a^b" shows as two lines.
                showStr = showStr.Replace("^", "\r\n");
            }
            Run rGreen = new Run(showStr);
            if (color != null)
            {
                rGreen.Foreground = color;
            }

            TextBlockShowView.Inlines.Add(rGreen);

        }



    }
}
