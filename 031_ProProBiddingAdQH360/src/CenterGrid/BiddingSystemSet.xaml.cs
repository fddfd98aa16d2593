/*
 * Code-behind for a user control derived from UserControlTemplate; its constructor only builds the
 * XAML-defined content through InitializeComponent and adds no logic of its own.
 */
using Pro.Common;
using MelriRio;
using Pro.Exceptions;
using Pro.Log;
using Pro.Model;
using Pro.PromotePlatformQH360;
using Pro.ProBiddingAd.QH360.Common;
using Pro.ProjectInterfaces;
using System.Windows;
using System.Windows.Controls;

namespace Pro.ProBiddingAd.QH360.CenterGrid
{
    /// <summary>
    /// BiddingSystemSet.xaml 的交互逻辑
    /// </summary>
    public partial class BiddingSystemSet : UserControlTemplate
    {
        public BiddingSystemSet()
        {
            InitializeComponent();
        }
    }
}
