/*
 * Colors province shapes on a map control. For each given province, SetProvinceArea finds the Path
 * element named after its EProvince member. It fills that Path yellow when IsFull is set and
 * green-yellow otherwise. Provinces without a matching named Path are skipped, and shapes not in
 * the list keep their current fill.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Pro.GallaLor.Control.Component
{
    /// <summary>
    /// ChinaMap.xaml 的交互逻辑
    /// </summary>
    public partial class ChinaMap : UserControl
    {
        public event Action<string> EnterEvent;
        Path mPath;
        public ChinaMap()
        {
            InitializeComponent();
        }

        private void Path_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            
        }
        public void SetProvinceArea(List<Province> regions)
        {
            foreach (Province item in regions)
            {
                Path p = GetProvincePath(item.Type);
                if (p != null)
                {
                    if (item.IsFull)
                    {
                        p.Fill = Brushes.Yellow;
                    }
                    else
                    {
                        p.Fill = Brushes.GreenYellow;
                    }
                }
            }

        }
        private Path GetProvincePath(EProvince value)
        {
            // For an EProvince member named X this builds "Path_X". The lookup walks the logical
            // tree under Grid_China, so each province shape must carry that Name inside it.
            string pathName = "Path_" + Enum.GetName(typeof(EProvince), value);
            return LogicalTreeHelper.FindLogicalNode(this.Grid_China, pathName) as Path;
        }
    }
    public class Province
    {
        private EProvince type;
        /// <summary>
        /// 当前省份
        /// </summary>
        public EProvince Type
        {
            get { return type; }
            set { type = value; }
        }
        /// <summary>
        /// Chooses the fill in SetProvinceArea: true gives yellow, false gives green-yellow.
        /// </summary>
        private bool isFull;
        /// <summary>
        /// 省份中是否完全包含IDC标记
        /// </summary>
        public bool IsFull
        {
            get { return isFull; }
            set { isFull = value; }
        }
    }
}
