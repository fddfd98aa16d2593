/*
 * Hosts the trial-application steps as a popup, showing one step view at a time in Grid_Default.
 * Each step view is created once per EApplyView, cached and reused. NavigateTo and every view's
 * MoveNextEvent both resolve the view through ChangeView, then hand it to SetView to be swapped
 * in. The product constructor shows ApplyMain first and only then passes the product to it.
 */
using Jw.Common;
using Jw.Common.Extensions;
using Pro.BidShenma.Client.Controls.ApplyForATrial;
using Pro.BidShenma.Client.ExControls.Windows;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Pro.BidShenma.Client.BidSystem
{
    /// <summary>
    /// ApplyForATrial.xaml 的交互逻辑
    /// </summary>
    public partial class ApplyForATrial : PopupWindow
    {
        /// <summary>
        /// Cache of created step views, so returning to a step reuses the same instance and keeps
        /// its state.
        /// </summary>
        private Dictionary<EApplyView, Jw.Login.V4.Interface.IView<EApplyView>> keyValuePairs = new Dictionary<EApplyView, Jw.Login.V4.Interface.IView<EApplyView>>();
        private Stack<UserControl> history = new Stack<UserControl>();
        public ApplyForATrial()
        {
            InitializeComponent();
            Init();
        }
        public ApplyForATrial(EProduct product)
        {
            InitializeComponent();
            Init();
            // Init has already cached and shown ApplyMain, so this SetValue reaches the visible
            // instance.
            ChangeView(EApplyView.ApplyMain).SetValue(product);
        }

        private void Init()
        {
            NavigateTo(EApplyView.ApplyMain);
            this.Button_Close.Click += (a, b) => Window.GetWindow(this).Close();
        }

        internal void NavigateTo(EApplyView applyView, bool ignoreHistory = false, bool? CanBack = null)
        {
            var s = ChangeView(applyView, CanBack) as UserControl;

            if (s != null)
            {
                SetView(s, ignoreHistory);
            }
        }

        private void SetView(UserControl view, bool ignoreHistory = false)
        {
            if (view == null)
            {
                return;
            }

            // The view being replaced is pushed before the grid is cleared, unless the caller opts
            // out.
            if (!ignoreHistory)
            {
                var current= Grid_Default.Children.FirstOrDefault<UserControl>();
                if (current!=null)
                {
                    history.Push(current);
                }
            }
            // Clearing first keeps the grid holding at most one step view.
            Grid_Default.Children.Clear();
            Grid_Default.Children.Add(view);
        }


        private Jw.Login.V4.Interface.IView<EApplyView> ChangeView(EApplyView applyView, bool? CanBack = null)
        {

            Jw.Login.V4.Interface.IView<EApplyView> view;
            // Creation, the CanBack setting and event wiring happen only on a view's first
            // request; later calls return the cached instance unchanged.
            if (!keyValuePairs.TryGetValue(applyView, out view))
            {
                switch (applyView)
                {
                    case EApplyView.ApplyMain:
                        view = new ApplyMain();
                        break;
                    case EApplyView.ApplyPage:
                        view= new ApplyPage();
                        break;
                    case EApplyView.ApplySuccess:
                        view = new ApplySuccess();
                        break;
                    default:
                        break;
                }

                keyValuePairs[applyView] = view;

                if (CanBack != null)
                {
                    view.CanBack = CanBack.Value;
                }
                // Attached once per view. The first argument names the next step and the second is
                // the data handed to it.
                view.MoveNextEvent += ((a, b) => {
                    var v = ChangeView(a);
                    v.SetValue(b);
                    SetView(v as UserControl);
                });
            }



            return view;
        }
    }
}
