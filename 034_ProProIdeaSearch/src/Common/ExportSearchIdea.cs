/*
 * Writes a list of MIdea records to a file chosen in a save dialog: ExcuteExport gets the path and
 * passes it to ExportTo, which writes a fixed four-column header and one tab-joined row per idea.
 * Each field is escaped by GetValue(string). ExportSuccess reports the outcome to the caller. The
 * ideas must be set through the constructor or ExportIdeas before exporting.
 */
using System; 
using System.Text;
using System.Reflection;
using Pro.ProIdeaSearch.Model;
using System.Collections.Generic;
using Microsoft.Win32;
using Pro.ProIdeaSearch.Common;
using System.IO;
using Pro.Log;
using Pro.Common;

namespace Pro.ProIdeaSearch.Common
{
    /// <summary>
    /// 创意导出
    /// </summary>
    public class ExportSearchIdea
    {
        /// <summary>
        /// null means cancelled or not yet exported, true means written, false means writing
        /// failed; an empty idea list or a failed path check leaves it unchanged.
        /// </summary>
        public bool? ExportSuccess { get; private set; }

        /// <summary>
        /// Column lists read only by the generic GetValue&lt;T&gt;; a property is emitted only when
        /// it is named in dicColumnName and marked true here.
        /// </summary>
        private Dictionary<string, bool> dicColumnVisible = new Dictionary<string, bool>();
        private Dictionary<string, string> dicColumnName = new Dictionary<string, string>();

        private List<MIdea> _exportIdeas; /// 要导出的数据
        public List<MIdea> ExportIdeas
        {
            get { return _exportIdeas; }
            set { _exportIdeas = value; }
        }

        /// <summary>
        /// 创意导出
        /// </summary>
        public ExportSearchIdea()
            : base()
        {
        }

        /// <summary>
        /// 创意导出
        /// </summary>
        /// <param name="ideas"></param>
        public ExportSearchIdea(List<MIdea> ideas)
            : this()
        {
            _exportIdeas = ideas;
        }

        /// <summary>
        /// Doubles every double quote and, if the value contains a comma, wraps it in double
        /// quotes, so a,"b" becomes "a,""b"""; quotes without a comma are doubled but not wrapped.
        /// Null or empty gives an empty string.
        /// </summary>
        private string GetValue(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return string.Empty;
            }
            string str = input;
            if (str.IndexOfAny(new char[] { '"' }) != -1)
            {
                str = str.Replace("\"", "\"\"");
            }
            if (str.IndexOfAny(new char[] { ',' }) != -1)
            {
                str = string.Format("\"{0}\"", str);
            }
            return str;
        }

        /// <summary>
        /// Does nothing when there are no ideas, so ExportSuccess keeps its previous value. The
        /// suggested file name ends in a timestamp from two-digit year to seconds, so repeated
        /// exports get distinct defaults.
        /// </summary>
        public void ExcuteExport()
        {
            if (_exportIdeas == null || _exportIdeas.Count == 0)
            {
                return;
            }
            
            string strFilePath = string.Empty; ;
            string strfileName = "拓展创意导出";
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                FileName = strfileName + DateTime.Now.ToString("yyMMddHHmmss"),
                DefaultExt = ".csv",
                Filter = "csv|*.csv",
            };
            var dialogResult = saveFileDialog.ShowDialog();
            // ShowDialog returns a nullable bool; only an explicit true proceeds, while cancel or
            // close sets ExportSuccess to null.
            if (dialogResult != null && dialogResult.Value)
            {
                strFilePath = saveFileDialog.FileName;
                ExportTo(strFilePath);
            }
            else
            {
                ExportSuccess = null;
            }
        }

        /// <summary>
        /// Writes one header line and one tab-separated line per idea to the file as UTF-16 text.
        /// </summary>
        public void ExportTo(string strFilePath)
        {
            {
                //检查路径
                try
                {
                    // Opening and closing an existing file for reading checks that it can be
                    // opened; if that throws, for instance because it is locked, the error is
                    // logged and nothing is overwritten.
                    if (File.Exists(strFilePath))
                    {
                        using (StreamReader reader = new StreamReader(strFilePath, Encoding.Unicode)) { }
                    }
                }
                catch (Exception ex)
                {
                    MyLog.IdeaSearch.Print.Error("Validate FilePath ERROR:" + ex);
                    return;
                }
            
                StreamWriter writer = null;
                try
                {
                    writer = new StreamWriter(strFilePath, false, Encoding.Unicode);
                    string titleText = GetTitle();
                    writer.WriteLine(titleText);

                    // Rows are collected first and written in one call; AppendLine ends every row
                    // with a newline and WriteLine adds another, so the file ends with one empty
                    // line.
                    StringBuilder builder = new StringBuilder();
                    foreach (var data in _exportIdeas)
                    {
                        builder.AppendLine(GetIdeaValue(data));
                    }
                    writer.WriteLine(builder.ToString());                    
                    ExportSuccess = true;
                }
                catch (Exception ex)
                {
                    MyLog.IdeaSearch.Print.Error("WriteData ERROR:" + ex);
                    ExportSuccess = false;
                    return;
                }
                finally
                {
                    if (writer != null)
                    {
                        writer.Flush();
                        writer.Close();
                    }
                }
            }
        }

        private string GetTitle()
        {
            return "创意标题\t创意描述1\t创意描述2\t显示URL";
        }

        private string GetIdeaValue(MIdea idea)
        {
            // The string overload wins over the generic GetValue<T> for string arguments, so each
            // field is escaped separately.
            return GetValue(idea.IdeaTitle) + "\t" + GetValue(idea.Description1) + "\t" + GetValue(idea.Description2) + "\t" + GetValue(idea.ShowUrl);
        }

        /// <summary>
        /// Builds a tab-joined row from an object's public instance properties by reflection,
        /// keeping only properties listed in dicColumnName with a true entry in dicColumnVisible,
        /// in dicColumnName order. Any exception, including the one from Remove(-1) when no column
        /// is visible and the row is empty, is logged and yields an empty string.
        /// </summary>
        private string GetValue<T>(T t)
        {
            string strText = string.Empty;
            try
            {
                if (t == null)
                {
                    return strText;
                }
                PropertyInfo[] properties = t.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
                if (properties.Length <= 0)
                {
                    return strText;
                }
                Dictionary<string, string> dicOut = new Dictionary<string, string>();
                foreach (PropertyInfo info in properties)
                {
                    string text = info.Name;
                    string strV = "";
                    try
                    {
                        // A null property value makes ToString throw, which is caught and turned
                        // into an empty string.
                        strV = info.GetValue(t, null).ToString();
                    }
                    catch (Exception)
                    {
                        strV = "";
                    }
                    if (!string.IsNullOrEmpty(info.Name) && dicColumnName.ContainsKey(info.Name))
                    {
                        if (dicColumnVisible.ContainsKey(info.Name))
                        {
                            if (dicColumnVisible[info.Name])
                            {
                                dicOut.Add(info.Name, GetValue(strV));
                            }
                        }
                    }
                }
                StringBuilder builder = new StringBuilder();
                foreach (var item in dicColumnName)
                {
                    if (dicColumnVisible[item.Key])
                    {
                        builder.Append(dicOut[item.Key]).Append("\t");
                    }
                }
                strText = builder.ToString();
                // Drops the tab appended after the last column.
                strText = strText.Remove(strText.LastIndexOf('\t'));
            }
            catch (Exception ex)
            {
                MyLog.IdeaSearch.Print.Error("GetValue ERROR:" + ex);
                return strText;
            }            
            return strText;
        }
    }
}
