/*
 * Runs a popup that steps through a series of application views inside Grid_Default, showing one
 * at a time. Each EApplyView value gets its view built on first request and cached in mapViews, so
 * later requests reuse that instance. A view's MoveNextEvent names the next view and a value,
 * which is passed to that view's SetValue before it is shown. Moving forward pushes the replaced
 * control onto stackViews, while isBack true skips the push.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Jw.Common.Extensions;
using Jw.Login.V4.Interface;

namespace Pro.BidQH360.Client.BidSystem
{
	/// <summary>
	/// 申请试用窗口
	/// </summary>
	public partial class ApplyForATrial: Pro.BidQH360.Client.ExControls.Windows.PopupWindow
	{
		private Dictionary<Controls.ApplyForATrial.EApplyView, IView<Controls.ApplyForATrial.EApplyView>> mapViews;
		private Stack<UserControl> stackViews;
		public ApplyForATrial()
		{
			this.mapViews = new Dictionary<Controls.ApplyForATrial.EApplyView, IView<Controls.ApplyForATrial.EApplyView>>();
			this.stackViews = new Stack<UserControl>();
			this.InitializeComponent();
			this.Initialize();
		}
		public ApplyForATrial(Jw.Common.EProduct product)
		{
			this.mapViews = new Dictionary<Controls.ApplyForATrial.EApplyView, IView<Controls.ApplyForATrial.EApplyView>>();
			this.stackViews = new Stack<UserControl>();
			this.InitializeComponent();
			this.Initialize();
			// Initialize has already created and shown ApplyMain, so this lookup returns that
			// cached, visible instance and the product reaches it.
			this.GetView(Controls.ApplyForATrial.EApplyView.ApplyMain).SetValue(product);
		}
		void Initialize()
		{
			this.ShowView(Controls.ApplyForATrial.EApplyView.ApplyMain);
			this.Button_Close.Click += delegate
			{
				Window.GetWindow(this).Close();
			};
		}
		internal void ShowView(Controls.ApplyForATrial.EApplyView applyView, bool isBack = false, bool? canBack = null)
		{
			this.ShowView(this.GetView(applyView, canBack) as UserControl, isBack);
		}
		void ShowView(UserControl control, bool isBack = false)
		{
			if (control == null)
				return;
			// 需要返回上一个窗口
			if (isBack == false)
			{
				var preview = this.Grid_Default.Children.FirstOrDefault<UserControl>();
				if (preview != null)
					this.stackViews.Push(preview);
			}
			this.Grid_Default.Children.Clear();
			this.Grid_Default.Children.Add(control);
		}
		IView<Controls.ApplyForATrial.EApplyView> GetView(Controls.ApplyForATrial.EApplyView applyView, bool? canBack = null)
		{
			// canBack is applied only when the view is first created, so it is ignored for a view
			// that is already cached.
			IView<Controls.ApplyForATrial.EApplyView> view;
			// 如果view不存在
			if (this.mapViews.TryGetValue(applyView, out view) == false)
			{
				// 创建view
				switch (applyView)
				{
					case Controls.ApplyForATrial.EApplyView.ApplyMain:view = new Controls.ApplyForATrial.ApplyMain(); break;
					case Controls.ApplyForATrial.EApplyView.ApplyPage:view = new Controls.ApplyForATrial.ApplyPage(); break;
					case Controls.ApplyForATrial.EApplyView.ApplySuccess:view = new Controls.ApplyForATrial.ApplySuccess(); break;
				}
				// 保存该view
				this.mapViews[applyView] = view;
				// 是否可以返回
				if (canBack != null)
					view.CanBack = canBack.Value;
				// 前往下一个视图
				view.MoveNextEvent += (from, value) =>
				{
					// The event's first argument selects the target view, creating and wiring it
					// if it is new.
					var to = this.GetView(from);
					to.SetValue(value);
					// 切换为下一个视图
					this.ShowView(to as UserControl);
				};
			}
			return view;
		}
	}
}
