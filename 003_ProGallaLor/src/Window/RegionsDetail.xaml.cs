/*
 * Shows a set of region codes both as a tree and as highlighted provinces on a map. SetRegions
 * stores the codes, asks BaiduRegionManager for the matching region tree, binds it to the tree
 * view and redraws the map. On the map, each top-level region becomes a Province whose fill flag
 * comes from its children and whose enum value comes from its code. Label and Name set the text of
 * two labels, and the submit button closes the window.
 */
using Pro.ProjectInterfaces;
using Pro.GallaLor.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Pro.GallaLor.Control.Component;

namespace Pro.GallaLor.Window
{
    /// <summary>
    /// RegionsDetail.xaml 的交互逻辑
    /// </summary>
    public partial class RegionsDetail : FixedWindow
    {
        public RegionsDetail()
        {
            InitializeComponent();
            Button_Submit.Click += Button_Submit_Click;
        }

        private void Button_Submit_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private int[] regions = null;
        /// <summary>
        /// Top-level regions bound to the tree. It stays null until SetRegions runs, and while it
        /// is null RefreshChinaMap leaves the map untouched.
        /// </summary>
        private ObservableCollection<Regions> regionSource = null;
        /// <summary>
        /// Sets ItemsSource and redraws the map directly rather than through the dispatcher, so it
        /// must be called on the UI thread. Calling it again replaces the tree and redraws the map
        /// from the new codes.
        /// </summary>
        public void SetRegions(int[] regions)
        {
            this.regions = regions;
            regionSource = BaiduRegionManager.GetReginsByCode(regions);
            TreeView_Regions.ItemsSource = regionSource;
            // The map is redrawn after the tree is bound and is built from regionSource, not from
            // the raw codes.
            RefreshChinaMap();
        }
        private string _label;
        public string Label
        {
            get
            {
                return _label;
            }
            set
            {
                _label = value;
                // The setter appends a colon, so setting "Region" shows "Region:" while the getter
                // still returns "Region".
                Label_Label.Content = _label + ":";
            }
        }
        private string _name;
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                // Setting the value also writes it to Label_Name's content.
                Label_Name.Content = _name;
            }
        }

        /// <summary>
        /// Builds one Province per top-level region and hands the whole list to the map in a single
        /// call. An empty region list still calls SetProvinceArea, with an empty list.
        /// </summary>
        private void RefreshChinaMap()
        {
            List<Province> provinceSource = new List<Province>();
            if (regionSource != null)
            {
                foreach (var item in regionSource)
                {
                    Province proItem = new Province();
                    // A region with any children gets IsFull false, and one with a null or empty
                    // child list gets true. For example, a province returned with 3 child regions
                    // is not full.
                    if (item.Children != null && item.Children.Count > 0)
                    {
                        proItem.IsFull = false;
                    }
                    else
                    {
                        proItem.IsFull = true;
                    }
                    // A code not in the mapping yields EProvince.Null, and that entry is still
                    // added to the list.
                    proItem.Type = GetEProvince(item);
                    provinceSource.Add(proItem);
                }
                ChinaMap_Regions.SetProvinceArea(provinceSource);
            }
        }

        /// <summary>
        /// Maps a top-level region code to its EProvince value with one case per code. Only exact
        /// matches count, so a code such as 1001 falls through to EProvince.Null.
        /// </summary>
        private EProvince GetEProvince(Regions item)
        {
            EProvince type = EProvince.Null;
            switch (item.Code)
            {
                case 1000://北京市':
                    type = EProvince.BeiJing;
                    break;
                case 3000://天津市':
                    type = EProvince.TianJing;
                    break;
                case 13000://河北省':
                    type = EProvince.HeBei;
                    break;
                case 26000://山西省':
                    type = EProvince.ShanXi;
                    break;
                case 22000://内蒙古自治区':
                    type = EProvince.NeiMeng;
                    break;
                case 15000://黑龙江省':
                    type = EProvince.HeiLongJiang;
                    break;
                case 21000://辽宁省':
                    type = EProvince.LiaoNing;
                    break;
                case 18000://吉林省':
                    type = EProvince.Jilin;
                    break;
                case 2000://上海市':
                    type = EProvince.ShangHai;
                    break;
                case 19000://江苏省':
                    type = EProvince.JiangSu;
                    break;
                case 32000://浙江省':
                    type = EProvince.ZheJiang;
                    break;
                case 9000://安徽省':
                    type = EProvince.AnHui;
                    break;
                case 5000://福建省':
                    type = EProvince.Fujian;
                    break;
                case 20000://江西省':
                    type = EProvince.JiangXi;
                    break;
                case 25000://山东省':
                    type = EProvince.ShaDong;
                    break;
                case 14000://河南省':
                    type = EProvince.HeHan;
                    break;
                case 16000://湖北省':
                    type = EProvince.HuBei;
                    break;
                case 17000://湖南省':
                    type = EProvince.HuNan;
                    break;
                case 4000://广东省':
                    type = EProvince.GuangDong;
                    break;
                case 8000://海南省':
                    type = EProvince.HaiNan;
                    break;
                case 12000://广西壮族自治区':
                    type = EProvince.GuangXi;
                    break;
                case 33000://重庆市':
                    type = EProvince.ChongQing;
                    break;
                case 28000://四川省':
                    type = EProvince.SiChuan;
                    break;
                case 10000://贵州省':
                    type = EProvince.GuiZhou;
                    break;
                case 31000://云南省':
                    type = EProvince.YunNan;
                    break;
                case 29000://西藏自治区':
                    type = EProvince.XiZang;
                    break;
                case 27000://陕西省':
                    type = EProvince.ShaXi;
                    break;
                case 11000://甘肃省':
                    type = EProvince.GanSu;
                    break;
                case 24000://青海省':
                    type = EProvince.QingHai;
                    break;
                case 23000://宁夏回族自治区':
                    type = EProvince.NingXia;
                    break;
                case 30000://新疆维吾尔自治区':
                    type = EProvince.XinJiang;
                    break;
                case 34000://香港特别行政区':
                    type = EProvince.XiangGang;
                    break;
                case 36000://澳门特别行政区':
                    type = EProvince.AoMen;
                    break;
                case 35000://台湾':
                    type = EProvince.TaiWan;
                    break;
            }
            return type;
        }
    }
}
