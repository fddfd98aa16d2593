/*
 * Modal dialog for editing three ratio values (exact, group, widly) plus an on/off checkbox. The
 * status constructor loads the values, and every value change re-checks that exact ≥ group ≥
 * widly, colouring all three boxes and enabling Save only while that order holds. Save asks for
 * confirmation when the checkbox is ticked. The outcome is exposed through ReturnResult and
 * DialogResult, and the ratio getters read back as 0 when unticked.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Pro.ProjectInterfaces;
using Telerik.Windows.Controls;
using MelriRio;

namespace Pro.ProBaidu.Editor.Advanced
{
	/// <summary>
	/// MathPriceRatioEditor.xaml 的交互逻辑
	/// </summary>
	public partial class MathPriceRatioEditor : FixedWindow
	{
		/// <summary>
		/// Becomes true only when Save completes, either after a Yes confirmation or with the
		/// checkbox unticked.
		/// </summary>
		public bool ReturnResult = false;
		public MathPriceRatioEditor()
		{
			this.InitializeComponent();
			this.Button_Save.Click += new RoutedEventHandler(Button_Save_Click);
			this.Button_Cancle.Click += new RoutedEventHandler(Button_Cancle_Click);

			// All three boxes share one handler, so any single change re-validates the whole
			// ordering.
			this.Number_ExactRatio.ValueChanged+=new EventHandler<RadRangeBaseValueChangedEventArgs>(Number_Ratio_ValueChanged);
			this.Number_GroupRatio.ValueChanged += new EventHandler<RadRangeBaseValueChangedEventArgs>(Number_Ratio_ValueChanged);
			this.Number_WidlyRatio.ValueChanged += new EventHandler<RadRangeBaseValueChangedEventArgs>(Number_Ratio_ValueChanged);
		}

		void Number_Ratio_ValueChanged(object sender, RadRangeBaseValueChangedEventArgs e)
		{
			// Example: 1.0, 0.8, 0.8 passes, while 0.5, 0.8, 0.6 fails. A cleared box compares as
			// false against anything, so it also shows the error state.
			if (this.Number_ExactRatio.Value >=this.Number_GroupRatio.Value &&
				this.Number_GroupRatio.Value >= this.Number_WidlyRatio.Value)
			{
				this.Number_ExactRatio.Background = Brushes.White;
				this.Number_GroupRatio.Background = Brushes.White;
				this.Number_WidlyRatio.Background = Brushes.White;
				this.Label_Tip.Foreground = this.FindResource("Foreground_Brush") as System.Windows.Media.Brush;
				this.Button_Save.IsEnabled = true;
			}
			else
			{
				this.Number_ExactRatio.Background = this.FindResource("Error_Background_Brush") as System.Windows.Media.Brush;
				this.Number_GroupRatio.Background = this.FindResource("Error_Background_Brush") as System.Windows.Media.Brush;
				this.Number_WidlyRatio.Background = this.FindResource("Error_Background_Brush") as System.Windows.Media.Brush;
				this.Label_Tip.Foreground = Brushes.Red;
				this.Button_Save.IsEnabled = false;
			}
		}

		public bool IsMatchPriceChecked 
		{
			get 
			{
				// Assumes IsChecked always holds a value, because reading Value on a null
				// IsChecked throws.
				return this.CheckBox_RatioEnable.IsChecked.Value;
			}
		}

		public double ExactRatio
		{
			get 
			{
				// Yields 0 both when the checkbox is unticked and when the box is empty.
				if (IsMatchPriceChecked)
				{
					if(this.Number_ExactRatio.Value!=null)
						return (double)this.Number_ExactRatio.Value;
					else return 0;
				}
				else return 0;
				
			}
		}

		public double GroupRatio
		{
			get
			{
				if (IsMatchPriceChecked)
				{
					if (this.Number_GroupRatio.Value != null)
						return (double)this.Number_GroupRatio.Value;
					else return 0;
				}
				else return 0;
			}
		}

		public double WidlyRatio
		{
			get
			{
				if (IsMatchPriceChecked)
				{
					if (this.Number_WidlyRatio.Value != null)
						return (double)this.Number_WidlyRatio.Value;
					else return 0;
				}
				else return 0;
			}
		}

		/// <summary>
		/// Chains to this() first, so the handlers are attached before the values below are set and
		/// those assignments trigger validation.
		/// </summary>
		public MathPriceRatioEditor(long MatchPriceStatus, double Ex_Ratio,double Gr_Ratio,double Wid_Ratio):this()
		{
			this.CheckBox_RatioEnable.IsEnabled = true;
			// Status 0 loads the supplied ratios. Any other status unticks the box and sets all
			// three to 1, which satisfies the ordering.
			if (MatchPriceStatus == 0)
			{
				this.CheckBox_RatioEnable.IsChecked = true;
				this.Number_ExactRatio.Value = Ex_Ratio;
				this.Number_GroupRatio.Value = Gr_Ratio;
				this.Number_WidlyRatio.Value = Wid_Ratio;
			}
			else
			{
				this.CheckBox_RatioEnable.IsChecked = false;
				this.Number_ExactRatio.Value = 1;
				this.Number_GroupRatio.Value = 1;
				this.Number_WidlyRatio.Value = 1;
			}
		}
		void Button_Cancle_Click(object sender, RoutedEventArgs e)
		{
			ReturnResult = false;
			this.DialogResult = false;
		}

		void Button_Save_Click(object sender, RoutedEventArgs e)
		{
			if (IsMatchPriceChecked)
			{
				string IfSure_Message="";
				// The confirmation text depends on whether the widly ratio is exactly zero.
				if(this.WidlyRatio==0)
				{
					 IfSure_Message = "确定后,所选组下的所有关键词的匹配方式将变为短语.\r\n不接受分匹配模式出价的关键词除外.";
				}
				else
				{
					 IfSure_Message = "确定后,所选组下的所有关键词的匹配方式将变为广泛.\r\n不接受分匹配模式出价的关键词除外.";
				}


				// Answering No leaves the dialog open and ReturnResult unchanged.
				if (MessageBoxResult.Yes == MessageDialog.Show( IfSure_Message, "提示",
			  MessageBoxButton.YesNo))
				{
					ReturnResult = true;
					this.DialogResult = true;
				}
			}
			else
			{
				ReturnResult = true;
				this.DialogResult = true;
			}
		}
	}
}
