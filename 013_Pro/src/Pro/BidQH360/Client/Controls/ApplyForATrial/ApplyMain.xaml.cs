using Jw.Common;
using Jw.Login.V4;
using Jw.Login.V4.Interface;
using Jw.SDK.Xiaolu.V4;
using Pro.BidQH360.Common;
using Pro.Bidding;
using System;
using Jwsem.MainSDK.V2.MyEnums;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace Pro.BidQH360.Client.Controls.ApplyForATrial
{
    public class ApplyMain : UserControl, IView<EApplyView>, IComponentConnector
    {
        private EApplyView nextView;

        private EProduct SourceAppId = EProduct.招标余额包;

        private EProduct HelpContactId = EProduct.招标余额包;

        internal Image Image_Help;

        internal TextBlock Label_Tip;

        internal TextBlock Label_Error;

        internal Button Button_Trial;

        internal Button Button_Contact;

        private bool _contentLoaded;

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public event Action<EApplyView, object> MoveNextEvent;

        public bool CanBack { get; set; }

        public ApplyMain()
        {
            InitializeComponent();
        }

        private void Button_Trial_Click(object sender, RoutedEventArgs e)
        {
            TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Settings, 6001003L, "立即参与试用", "");
            Result result = UserTrial.Post(new UserTrial.PostModel
            {
                AppId = (int)HelpContactId,
                SourceAppId = (int)SourceAppId,
                Tel = AppGlobal.CurrentUser.Mobile,
                Name = AppGlobal.CurrentUser.Mobile,
                Source = 4
            });
            if (result.Status == ResutStatus.Success)
            {
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Settings, 6003000L, "自视网平台_用户申请试用_成功", "");
                MoveNextEvent?.Invoke(EApplyView.ApplySuccess, null);
            }
            else
            {
                MoveNextEvent?.Invoke(EApplyView.ApplySuccess, true);
            }
        }

        private void Button_Contact_Click(object sender, RoutedEventArgs e)
        {
            if (AppGlobal.ValidGuestUser(true))
            {
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Settings, 6001004L, "了解详情", "");
            }
            else
            {
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Settings, 6001005L, "立即参与试用_登录后", "");
            }
            ManagerFile.OpenQQ();
        }

        public void SetValue(object data)
        {
            EProduct eProduct;
            if (data is EProduct && (eProduct = (EProduct)data) == EProduct.其他)
            {
                HelpContactId = eProduct;
                Image_Help.Source = Resources["serviceClient"] as ImageSource;
                Label_Tip.Text = "全面专业的招投标服务，知识、服务一个都不能少！";
            }
            else if (AppGlobal.IsEditorBid)
            {
                SourceAppId = EProduct.投标编制包;
            }
        }

        [DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent()
		{
			if (!_contentLoaded)
			{
				_contentLoaded = true;
				Uri resourceLocator = new Uri("/Pro.QHBidCEF360;component/client/controls/applyfortrial/applymain.xaml", UriKind.Relative);
				Application.LoadComponent(this, resourceLocator);
			}
		}

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
			case 1:
				Image_Help = (Image)target;
				break;
			case 2:
				Label_Tip = (TextBlock)target;
				break;
			case 3:
				Label_Error = (TextBlock)target;
				break;
			case 4:
				Button_Trial = (Button)target;
				Button_Trial.Click += new RoutedEventHandler(Button_Trial_Click);
				break;
			case 5:
				Button_Contact = (Button)target;
				Button_Contact.Click += new RoutedEventHandler(Button_Contact_Click);
				break;
			default:
				_contentLoaded = true;
				break;
			}
		}
    }
}
