/*
 * Keeps a static code-to-region cache loaded from the Baidu_Regions XML resource. It turns lists
 * of region codes into region objects, a comma-joined name string, or a two-level tree for
 * binding. Only the two GetRegionStrByCode overloads load the cache, and only when it is empty;
 * the other lookups read whatever is already there, so before the first string lookup they find
 * nothing. Codes are stored as strings, and the tree builder treats multiples of 1000 as parents
 * of the codes in their thousand block.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Xml;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Pro.GallaLor.Common
{
    public class BaiduRegionManager
    {
        /// <summary>
        /// key 为Code Value为国家/省/市/县
        /// </summary>
        public static Dictionary<string, Region> RegionSource = new Dictionary<string, Region>();

        static BaiduRegionManager()
        {
        }

        public static List<Region> GetRegionByCode(List<string> codes)
        {
            List<Region> result = new List<Region>();
            foreach (string Code in codes)
            {
                if (RegionSource.ContainsKey(Code))
                {
                    result.Add(RegionSource[Code]);
                }
            }
            return result;
        }


        /// <summary>
        /// Each code becomes a parent with at most one child, and a parent already in the result
        /// takes the new child instead of appearing twice. For codes 1001, 1002, 2000 the result is
        /// 1000 with children 1001 and 1002, then 2000 with none. A parent code that follows its
        /// own children adds nothing, and a repeated child code adds a second child entry.
        /// </summary>
        public static ObservableCollection<Regions> GetReginsByCode(int[] codes)
        {
            ObservableCollection<Regions> result = new ObservableCollection<Regions>();

            for (int j = 0; j < codes.Length; j++)
            {
                    Regions r = GetRegionsByCode(codes[j]);
                    Regions re = null;
                    foreach (Regions rs in result)
                    {
                        if (rs.Code == r.Code)
                        {
                            re = rs;
                            break;
                        }
                    }
                    if (re != null)
                    {
                        if (r.Children != null)
                        {
                            if (re.Children == null)
                            {
                                re.Children = new ObservableCollection<Regions>();
                            }
                            re.Children.Add(r.Children[0]);
                        }
                    }
                    else
                    {
                        result.Add(r);
                    }
                }
              
                return result;
            }

        /// <summary>
        /// Multiples of 1000, including 200000 and 300000, yield a childless node; any other code
        /// yields its block parent holding one child for the code itself, so 110203 gives 110000
        /// holding 110203.
        /// </summary>
        private static Regions GetRegionsByCode(int code)
        {
            Regions result = new Regions(); 
            Regions sub = null;
            if (code == 200000 || code == 300000 || code % 1000 == 0)
            {
                if (RegionSource.ContainsKey(code.ToString()))
                {
                    result.Code = int.Parse(RegionSource[code.ToString()].Code);
                    result.Name = RegionSource[code.ToString()].Name;
                }
            }
            else
            {
                // Integer division drops the last three digits; if that parent is not cached the
                // node keeps Code 0, so such children merge under one Code 0 parent in
                // GetReginsByCode.
                int parentCode = code / 1000 * 1000;
                if (RegionSource.ContainsKey(parentCode.ToString()))
                {
                    result.Code = int.Parse(RegionSource[parentCode.ToString()].Code);
                    result.Name = RegionSource[parentCode.ToString()].Name;
                }
                // The child is created even when its code is not cached, so an unknown code still
                // adds a child with Code 0 and Name null.
                sub = new Regions();
                if (RegionSource.ContainsKey(code.ToString()))
                {
                    sub.Code = int.Parse(RegionSource[code.ToString()].Code);
                    sub.Name = RegionSource[code.ToString()].Name;
                }
                if (result.Children == null)
                {
                    result.Children = new ObservableCollection<Regions>();
                }
                result.Children.Add(sub);
            }
            return result;
        }

        public static List<Region> GetRegionByCode(List<int> codes)
        {
            List<Region> result = new List<Region>();
            foreach (int Code in codes)
            {
                if (RegionSource.ContainsKey(Code.ToString()))
                {
                    result.Add(RegionSource[Code.ToString()]);
                }
            }
            return result;
        }

        public static string GetRegionStrByCode(List<string> codes)
        {
            // Loads the cache only when it holds no entries at all; a partly filled cache is not
            // reloaded.
            if (RegionSource.Keys.Count < 1)
            {
                GetBaiduRegions();
            }
            string result = "";
            foreach (string Code in codes)
            {
                if (RegionSource.ContainsKey(Code))
                {
                    // Unknown codes are skipped, so two cached codes around an unknown one give
                    // "NameA,NameB"; an empty list or no matches gives an empty string.
                    result += RegionSource[Code].Name + ",";
                }
            }
            result = result.TrimEnd(',');
            return result;
        }

        public static string GetRegionStrByCode(List<int> codes)
        {
            if (RegionSource.Keys.Count < 1)
            {
                GetBaiduRegions();
            }
            string result = "";
            foreach (int Code in codes)
            {
                if (RegionSource.ContainsKey(Code.ToString()))
                {
                    result += RegionSource[Code.ToString()].Name + ",";
                }
            }
            result = result.TrimEnd(',');
            return result;
        }

          
        /// <summary>
        /// Under the first Regions element, each child is a top entry keyed by its id attribute,
        /// while its children and grandchildren are keyed by their Code attribute, all in one
        /// dictionary.
        /// </summary>
        private static void GetBaiduRegions()
        {
            RegionSource.Clear();
            XmlDocument doc = new XmlDocument();
            doc.InnerXml = Pro.GallaLor.Strings.ResourceManager.GetString("Baidu_Regions");
            XmlNodeList regions = doc.GetElementsByTagName("Regions");
            if(regions.Count>0)
            {
                foreach (XmlNode node in regions[0].ChildNodes)   //取得根目录的所有节点 
                {
                    XmlElement VSectionNode = (XmlElement)node;
                    Region rs = new Region();
                    rs.Name = VSectionNode.GetAttribute("Name");
                    rs.Code = VSectionNode.GetAttribute("id");
                    // Dictionary.Add throws ArgumentException for a code already present at any
                    // level, which stops the load and leaves the cache partly filled.
                    RegionSource.Add(rs.Code, rs);
                    foreach (XmlNode proNode in node.ChildNodes)
                    {
                        XmlElement ProSectionNode = (XmlElement)proNode;
                        rs = new Region();
                        rs.Name = ProSectionNode.GetAttribute("Name");
                        rs.Code = ProSectionNode.GetAttribute("Code");
                        RegionSource.Add(rs.Code, rs);
                        foreach (XmlNode cityNode in proNode.ChildNodes)
                        {
                            XmlElement cityElement = (XmlElement)cityNode;
                            rs = new Region();
                            rs.Name = cityElement.GetAttribute("Name");
                            rs.Code = cityElement.GetAttribute("Code");
                            RegionSource.Add(rs.Code, rs);
                        }
                    }
                }
            }
        }
    }

    public class Region
    {
        private string code;
        private string name;

        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }

    public class Regions: INotifyPropertyChanged
    {
        private int code;
        private string name;
        private ObservableCollection<Regions> _children;

        public int Code
        {
            get { return code; }
            set
            {
                code = value;
                OnPropertyChanged("Code");
            }
        }

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                OnPropertyChanged("Name");
            }
        }

        public ObservableCollection<Regions> Children
        {
            get { return _children; }
            set
            {
                _children = value;
                OnPropertyChanged("Children");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string value)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(value));
            }
        }

        public override string ToString()
        {
            return name;
        }
    }
}
