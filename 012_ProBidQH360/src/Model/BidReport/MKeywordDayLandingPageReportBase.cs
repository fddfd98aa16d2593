#pragma warning disable 1591

namespace Pro.BidQH360.Model.BidReport
{
	using System;
	using Jw.Common;
	using Pro.Bidding.Enum;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Runtime.CompilerServices;
	using EDeviceType = Pro.Bidding.Enum.BidEnum.EDeviceType;

	/// <summary>
	/// Model 表KeywordDayLandingPageReport的基类<br />
	/// 创建于2024/5/8 14:29:04
	/// </summary>
	public class MKeywordDayLandingPageReportBase : INotifyPropertyChanged
	{
		/// <summary>
		/// Every Is flag starts false, which is also the default for a bool field, so a fresh
		/// instance reports no column as assigned until a property setter or an Is setter changes
		/// that. The value fields keep their defaults: 0 for the longs, null for Searchword,
		/// DateTime.MinValue for ReportDate and the zero value of EDeviceType for Device.
		/// </summary>
		public MKeywordDayLandingPageReportBase()
		{
			_isaccountid 		= false;
			_isplanid 		= false;
			_isgroupid 		= false;
			_iskeywordid 		= false;
			_isideaid 		= false;
			_issearchword 		= false;
			_isdevice 		= false;
			_isreportdate 		= false;
			_isclickwx 		= false;
			_isclickbtnwx 		= false;
			_iscopywx 		= false;
			_isopenwx 		= false;
			_isscanwx 		= false;
			_issubmit 		= false;
			_isphone 		= false;
			_isdownload 		= false;
			_isregister 		= false;
			_islogin 		= false;
			_isdialogue 		= false;
			_iscart 		= false;
			_isorder 		= false;
			_ispayment 		= false;
			_issignup 		= false;
			_isactivity 		= false;
			_istconv1 		= false;
			_istconv2 		= false;
			_istconv3 		= false;
		}

		/// <summary>
		/// Backing fields are protected, so derived classes can read and write them directly; such
		/// writes, like the Set methods, skip both the Is flag and PropertyChanged.
		/// </summary>
		protected long _accountid;
		protected long _planid;
		protected long _groupid;
		protected long _keywordid;
		protected long _ideaid;
		protected string _searchword;
		protected EDeviceType _device;
		protected DateTime _reportdate;
		protected long _clickwx;
		protected long _clickbtnwx;
		protected long _copywx;
		protected long _openwx;
		protected long _scanwx;
		protected long _submit;
		protected long _phone;
		protected long _download;
		protected long _register;
		protected long _login;
		protected long _dialogue;
		protected long _cart;
		protected long _order;
		protected long _payment;
		protected long _signup;
		protected long _activity;
		protected long _tconv1;
		protected long _tconv2;
		protected long _tconv3;

		public virtual long AccountId
		{
			// NoInlining keeps the JIT from inlining this accessor into its callers; every
			// accessor and method in the class carries the same attribute.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _accountid; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// The flag is raised before the equality check, so assigning the value the field
				// already holds, even the default 0, still marks the column as assigned although
				// no event fires.
				_isaccountid = true;
				// Returning here keeps listeners from hearing about writes that change nothing;
				// for example, setting 5 twice in a row raises PropertyChanged once.
				if( value == _accountid ) return;
				_accountid = value;
				// The event carries the name from the shared constants class, the same name
				// GetColumnString returns for the AccountId column, so listeners can match names
				// from either source.
				NotifyPropertyChanged( MKeywordDayLandingPageReportConstants.AccountId.Name );
			}
		}
		public virtual long PlanId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _planid; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_isplanid = true;
				if( value == _planid ) return;
				_planid = value;
				NotifyPropertyChanged( MKeywordDayLandingPageReportConstants.PlanId.Name );
			}
		}
		public virtual long GroupId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _groupid; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_isgroupid = true;
				if( value == _groupid ) return;
				_groupid = value;
				NotifyPropertyChanged( MKeywordDayLandingPageReportConstants.GroupId.Name );
			}
		}
		/// <summary>
		/// KeywordId is the only value ToString, GetHashCode and Equals read, so changing it on an
		/// instance already held as a Dictionary key or in a HashSet leaves it in the wrong bucket;
		/// remove it before the change and add it back afterwards.
		/// </summary>
		public virtual long KeywordId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _keywordid; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_iskeywordid = true;
				if( value == _keywordid ) return;
				_keywordid = value;
				NotifyPropertyChanged( MKeywordDayLandingPageReportConstants.KeywordId.Name );
			}
		}
		public virtual long IdeaId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _ideaid; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_isideaid = true;
				if( value == _ideaid ) return;
				_ideaid = value;
				NotifyPropertyChanged( MKeywordDayLandingPageReportConstants.IdeaId.Name );
			}
		}
		public virtual string Searchword
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _searchword; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_issearchword = true;
				// String == compares contents, so an equal but distinct string returns early; null
				// against null also returns early, while null against any non-null string counts
				// as a change and raises the event.
				if( value == _searchword ) return;
				_searchword = value;
				NotifyPropertyChanged( MKeywordDayLandingPageReportConstants.Searchword.Name );
			}
		}
		public virtual EDeviceType Device
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _device; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_isdevice = true;
				// Enum values compare by their underlying number, so a numeric value with no named
				// member is stored and announced like any other.
				if( value == _device ) return;
				_device = value;
				NotifyPropertyChanged( MKeywordDayLandingPageReportConstants.Device.Name );
			}
		}
		public virtual DateTime ReportDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _reportdate; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_isreportdate = true;
				// DateTime equality compares ticks only, so the same moment given with a different
				// Kind counts as unchanged: the early return keeps the old value together with its
				// old Kind.
				if( value == _reportdate ) return;
				_reportdate = value;
				NotifyPropertyChanged( MKeywordDayLandingPageReportConstants.ReportDate.Name );
			}
		}
		/// <summary>
		/// ClickWx and the counters after it share the same flag, compare and notify steps; the
		/// setters accept any long as given, with no range check.
		/// </summary>
		public virtual long ClickWx
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _clickwx; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_isclickwx = true;
				if( value == _clickwx ) return;
				_clickwx = value;
				NotifyPropertyChanged( MKeywordDayLandingPageReportConstants.ClickWx.Name );
			}
		}
		public virtual long ClickBtnWx
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _clickbtnwx; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_isclickbtnwx = true;
				if( value == _clickbtnwx ) return;
				_clickbtnwx = value;
				NotifyPropertyChanged( MKeywordDayLandingPageReportConstants.ClickBtnWx.Name );
			}
		}
		public virtual long CopyWx
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _copywx; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_iscopywx = true;
				if( value == _copywx ) return;
				_copywx = value;
				NotifyPropertyChanged( MKeywordDayLandingPageReportConstants.CopyWx.Name );
			}
		}
		public virtual long OpenWx
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _openwx; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_isopenwx = true;
				if( value == _openwx ) return;
				_openwx = value;
				NotifyPropertyChanged( MKeywordDayLandingPageReportConstants.OpenWx.Name );
			}
		}
		public virtual long ScanWx
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _scanwx; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_isscanwx = true;
				if( value == _scanwx ) return;
				_scanwx = value;
				NotifyPropertyChanged( MKeywordDayLandingPageReportConstants.ScanWx.Name );
			}
		}
		public virtual long Submit
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _submit; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_issubmit = true;
				if( value == _submit ) return;
				_submit = value;
				NotifyPropertyChanged( MKeywordDayLandingPageReportConstants.Submit.Name );
			}
		}
		public virtual long Phone
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _phone; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_isphone = true;
				if( value == _phone ) return;
				_phone = value;
				NotifyPropertyChanged( MKeywordDayLandingPageReportConstants.Phone.Name );
			}
		}
		public virtual long Download
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _download; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_isdownload = true;
				if( value == _download ) return;
				_download = value;
				NotifyPropertyChanged( MKeywordDayLandingPageReportConstants.Download.Name );
			}
		}
		public virtual long Register
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _register; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_isregister = true;
				if( value == _register ) return;
				_register = value;
				NotifyPropertyChanged( MKeywordDayLandingPageReportConstants.Register.Name );
			}
		}
		public virtual long Login
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _login; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_islogin = true;
				if( value == _login ) return;
				_login = value;
				NotifyPropertyChanged( MKeywordDayLandingPageReportConstants.Login.Name );
			}
		}
		public virtual long Dialogue
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _dialogue; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_isdialogue = true;
				if( value == _dialogue ) return;
				_dialogue = value;
				NotifyPropertyChanged( MKeywordDayLandingPageReportConstants.Dialogue.Name );
			}
		}
		public virtual long Cart
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _cart; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_iscart = true;
				if( value == _cart ) return;
				_cart = value;
				NotifyPropertyChanged( MKeywordDayLandingPageReportConstants.Cart.Name );
			}
		}
		public virtual long Order
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _order; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_isorder = true;
				if( value == _order ) return;
				_order = value;
				NotifyPropertyChanged( MKeywordDayLandingPageReportConstants.Order.Name );
			}
		}
		public virtual long Payment
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _payment; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_ispayment = true;
				if( value == _payment ) return;
				_payment = value;
				NotifyPropertyChanged( MKeywordDayLandingPageReportConstants.Payment.Name );
			}
		}
		public virtual long Signup
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _signup; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_issignup = true;
				if( value == _signup ) return;
				_signup = value;
				NotifyPropertyChanged( MKeywordDayLandingPageReportConstants.Signup.Name );
			}
		}
		public virtual long Activity
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _activity; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_isactivity = true;
				if( value == _activity ) return;
				_activity = value;
				NotifyPropertyChanged( MKeywordDayLandingPageReportConstants.Activity.Name );
			}
		}
		/// <summary>
		/// TConv1 to TConv3 follow the same steps; each pairs with the constant of the same name
		/// and with the GetColumnString case of the same name.
		/// </summary>
		public virtual long TConv1
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _tconv1; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_istconv1 = true;
				if( value == _tconv1 ) return;
				_tconv1 = value;
				NotifyPropertyChanged( MKeywordDayLandingPageReportConstants.TConv1.Name );
			}
		}
		public virtual long TConv2
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _tconv2; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_istconv2 = true;
				if( value == _tconv2 ) return;
				_tconv2 = value;
				NotifyPropertyChanged( MKeywordDayLandingPageReportConstants.TConv2.Name );
			}
		}
		public virtual long TConv3
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _tconv3; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_istconv3 = true;
				if( value == _tconv3 ) return;
				_tconv3 = value;
				NotifyPropertyChanged( MKeywordDayLandingPageReportConstants.TConv3.Name );
			}
		}


		/// <summary>
		/// Each Is flag records whether the matching property setter has run since construction or
		/// since the flag was last cleared; the public Is setter can clear it, or set it, without
		/// touching the value.
		/// </summary>
		protected bool _isaccountid;
		/// <summary>
		/// Setting IsAccountId raises no PropertyChanged event and leaves AccountId unchanged.
		/// </summary>
		public bool IsAccountId 
		{ 
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _isaccountid; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _isaccountid = value; }
		}
		
		protected bool _isplanid;
		public bool IsPlanId 
		{ 
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _isplanid; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _isplanid = value; }
		}
		
		protected bool _isgroupid;
		public bool IsGroupId 
		{ 
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _isgroupid; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _isgroupid = value; }
		}
		
		protected bool _iskeywordid;
		public bool IsKeywordId 
		{ 
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _iskeywordid; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _iskeywordid = value; }
		}
		
		protected bool _isideaid;
		public bool IsIdeaId 
		{ 
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _isideaid; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _isideaid = value; }
		}
		
		protected bool _issearchword;
		public bool IsSearchword 
		{ 
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _issearchword; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _issearchword = value; }
		}
		
		protected bool _isdevice;
		public bool IsDevice 
		{ 
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _isdevice; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _isdevice = value; }
		}
		
		/// <summary>
		/// IsReportDate becomes true even when ReportDate is assigned a value equal in ticks to the
		/// stored one, because the flag is set before the comparison.
		/// </summary>
		protected bool _isreportdate;
		public bool IsReportDate 
		{ 
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _isreportdate; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _isreportdate = value; }
		}
		
		protected bool _isclickwx;
		public bool IsClickWx 
		{ 
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _isclickwx; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _isclickwx = value; }
		}
		
		protected bool _isclickbtnwx;
		public bool IsClickBtnWx 
		{ 
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _isclickbtnwx; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _isclickbtnwx = value; }
		}
		
		protected bool _iscopywx;
		public bool IsCopyWx 
		{ 
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _iscopywx; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _iscopywx = value; }
		}
		
		protected bool _isopenwx;
		public bool IsOpenWx 
		{ 
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _isopenwx; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _isopenwx = value; }
		}
		
		protected bool _isscanwx;
		public bool IsScanWx 
		{ 
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _isscanwx; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _isscanwx = value; }
		}
		
		protected bool _issubmit;
		public bool IsSubmit 
		{ 
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _issubmit; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _issubmit = value; }
		}
		
		protected bool _isphone;
		public bool IsPhone 
		{ 
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _isphone; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _isphone = value; }
		}
		
		protected bool _isdownload;
		public bool IsDownload 
		{ 
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _isdownload; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _isdownload = value; }
		}
		
		protected bool _isregister;
		public bool IsRegister 
		{ 
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _isregister; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _isregister = value; }
		}
		
		protected bool _islogin;
		public bool IsLogin 
		{ 
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _islogin; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _islogin = value; }
		}
		
		protected bool _isdialogue;
		public bool IsDialogue 
		{ 
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _isdialogue; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _isdialogue = value; }
		}
		
		protected bool _iscart;
		public bool IsCart 
		{ 
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _iscart; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _iscart = value; }
		}
		
		protected bool _isorder;
		public bool IsOrder 
		{ 
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _isorder; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _isorder = value; }
		}
		
		protected bool _ispayment;
		public bool IsPayment 
		{ 
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _ispayment; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _ispayment = value; }
		}
		
		protected bool _issignup;
		public bool IsSignup 
		{ 
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _issignup; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _issignup = value; }
		}
		
		protected bool _isactivity;
		public bool IsActivity 
		{ 
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _isactivity; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _isactivity = value; }
		}
		
		protected bool _istconv1;
		public bool IsTConv1 
		{ 
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _istconv1; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _istconv1 = value; }
		}
		
		protected bool _istconv2;
		public bool IsTConv2 
		{ 
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _istconv2; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _istconv2 = value; }
		}
		
		/// <summary>
		/// IsTConv3 completes the set of 27 flags, one per column, in the same order as the fields
		/// and the GetColumnString cases.
		/// </summary>
		protected bool _istconv3;
		public bool IsTConv3 
		{ 
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _istconv3; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _istconv3 = value; }
		}


		/// <summary>
		/// SetAccountId writes the field directly: IsAccountId stays as it was and no
		/// PropertyChanged is raised, so an instance filled only through Set methods still reports
		/// every Is flag false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetAccountId( long accountid )
		{
			_accountid = accountid;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetPlanId( long planid )
		{
			_planid = planid;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetGroupId( long groupid )
		{
			_groupid = groupid;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetKeywordId( long keywordid )
		{
			_keywordid = keywordid;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetIdeaId( long ideaid )
		{
			_ideaid = ideaid;
		}
		/// <summary>
		/// SetSearchword stores null or any string without comparing it to the current value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetSearchword( string searchword )
		{
			_searchword = searchword;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetDevice( EDeviceType device )
		{
			_device = device;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetReportDate( DateTime reportdate )
		{
			// SetReportDate stores the given Kind as passed, whereas the ReportDate setter keeps
			// the old value when the ticks are equal.
			_reportdate = reportdate;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetClickWx( long clickwx )
		{
			_clickwx = clickwx;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetClickBtnWx( long clickbtnwx )
		{
			_clickbtnwx = clickbtnwx;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetCopyWx( long copywx )
		{
			_copywx = copywx;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetOpenWx( long openwx )
		{
			_openwx = openwx;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetScanWx( long scanwx )
		{
			_scanwx = scanwx;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetSubmit( long submit )
		{
			_submit = submit;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetPhone( long phone )
		{
			_phone = phone;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetDownload( long download )
		{
			_download = download;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetRegister( long register )
		{
			_register = register;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetLogin( long login )
		{
			_login = login;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetDialogue( long dialogue )
		{
			_dialogue = dialogue;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetCart( long cart )
		{
			_cart = cart;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetOrder( long order )
		{
			_order = order;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetPayment( long payment )
		{
			_payment = payment;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetSignup( long signup )
		{
			_signup = signup;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetActivity( long activity )
		{
			_activity = activity;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetTConv1( long tconv1 )
		{
			_tconv1 = tconv1;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetTConv2( long tconv2 )
		{
			_tconv2 = tconv2;
		}
		/// <summary>
		/// SetTConv3 is the last of the 27 Set methods; none of them touches any other field.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetTConv3( long tconv3 )
		{
			_tconv3 = tconv3;
		}

		#region INotifyPropertyChanged 成员

		/// <summary>
		/// 当model的属性值发生变化时触发
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// 尝试通知系统model的某个属性值发生了变化
		/// </summary>
		/// <param name="info">属性名称</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void NotifyPropertyChanged(string info)
		{
			// The event field is checked before use, so with no subscribers no
			// PropertyChangedEventArgs is created and nothing is invoked.
			if (PropertyChanged != null)
			{
				// Handlers run synchronously before the setter returns; an exception from a
				// handler propagates out of the property setter after the new value and the Is
				// flag have already been stored.
				PropertyChanged(this, new PropertyChangedEventArgs(info));
			}
		}

		#endregion
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			// The string form is only the keyword id, for example 1024 gives "1024"; none of the
			// other 26 columns appear in it.
			return KeywordId.ToString();
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		public override int GetHashCode()
		{
			// The hash comes from the id's decimal text, not from the long itself, so it changes
			// whenever KeywordId changes and ignores every other column.
			return ToString().GetHashCode();
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		public override bool Equals( object obj )
		{
			// Equals only accepts objects whose runtime type is exactly the runtime type of this
			// instance.
			if ( null == obj || obj.GetType() != GetType() ) return false;
			// Two instances of the same runtime type, both with KeywordId 7, compare equal even if
			// their dates, devices or counters differ; a base instance never equals a derived one,
			// because the exact types must match first.
			return GetHashCode() == obj.GetHashCode();
		}
		
		
		
		/// <summary>
		/// 取得列的名称
		/// </summary>
		/// <param name="column">列索引</param>
		/// <returns>列名称</returns>
		[MethodImpl( MethodImplOptions.NoInlining )]
		public static string GetColumnString( ColumnName.EKeywordDayLandingPageReport column )
		{
			// Maps each of the 27 enum members to the constant name that the property setters also
			// pass to PropertyChanged; the method is static and needs no instance.
			switch (column)
			{
				case Pro.BidQH360.Model.BidReport.ColumnName.EKeywordDayLandingPageReport.AccountId:
					return MKeywordDayLandingPageReportConstants.AccountId.Name;
				case Pro.BidQH360.Model.BidReport.ColumnName.EKeywordDayLandingPageReport.PlanId:
					return MKeywordDayLandingPageReportConstants.PlanId.Name;
				case Pro.BidQH360.Model.BidReport.ColumnName.EKeywordDayLandingPageReport.GroupId:
					return MKeywordDayLandingPageReportConstants.GroupId.Name;
				case Pro.BidQH360.Model.BidReport.ColumnName.EKeywordDayLandingPageReport.KeywordId:
					return MKeywordDayLandingPageReportConstants.KeywordId.Name;
				case Pro.BidQH360.Model.BidReport.ColumnName.EKeywordDayLandingPageReport.IdeaId:
					return MKeywordDayLandingPageReportConstants.IdeaId.Name;
				case Pro.BidQH360.Model.BidReport.ColumnName.EKeywordDayLandingPageReport.Searchword:
					return MKeywordDayLandingPageReportConstants.Searchword.Name;
				case Pro.BidQH360.Model.BidReport.ColumnName.EKeywordDayLandingPageReport.Device:
					return MKeywordDayLandingPageReportConstants.Device.Name;
				case Pro.BidQH360.Model.BidReport.ColumnName.EKeywordDayLandingPageReport.ReportDate:
					return MKeywordDayLandingPageReportConstants.ReportDate.Name;
				case Pro.BidQH360.Model.BidReport.ColumnName.EKeywordDayLandingPageReport.ClickWx:
					return MKeywordDayLandingPageReportConstants.ClickWx.Name;
				case Pro.BidQH360.Model.BidReport.ColumnName.EKeywordDayLandingPageReport.ClickBtnWx:
					return MKeywordDayLandingPageReportConstants.ClickBtnWx.Name;
				case Pro.BidQH360.Model.BidReport.ColumnName.EKeywordDayLandingPageReport.CopyWx:
					return MKeywordDayLandingPageReportConstants.CopyWx.Name;
				case Pro.BidQH360.Model.BidReport.ColumnName.EKeywordDayLandingPageReport.OpenWx:
					return MKeywordDayLandingPageReportConstants.OpenWx.Name;
				case Pro.BidQH360.Model.BidReport.ColumnName.EKeywordDayLandingPageReport.ScanWx:
					return MKeywordDayLandingPageReportConstants.ScanWx.Name;
				case Pro.BidQH360.Model.BidReport.ColumnName.EKeywordDayLandingPageReport.Submit:
					return MKeywordDayLandingPageReportConstants.Submit.Name;
				case Pro.BidQH360.Model.BidReport.ColumnName.EKeywordDayLandingPageReport.Phone:
					return MKeywordDayLandingPageReportConstants.Phone.Name;
				case Pro.BidQH360.Model.BidReport.ColumnName.EKeywordDayLandingPageReport.Download:
					return MKeywordDayLandingPageReportConstants.Download.Name;
				case Pro.BidQH360.Model.BidReport.ColumnName.EKeywordDayLandingPageReport.Register:
					return MKeywordDayLandingPageReportConstants.Register.Name;
				case Pro.BidQH360.Model.BidReport.ColumnName.EKeywordDayLandingPageReport.Login:
					return MKeywordDayLandingPageReportConstants.Login.Name;
				case Pro.BidQH360.Model.BidReport.ColumnName.EKeywordDayLandingPageReport.Dialogue:
					return MKeywordDayLandingPageReportConstants.Dialogue.Name;
				case Pro.BidQH360.Model.BidReport.ColumnName.EKeywordDayLandingPageReport.Cart:
					return MKeywordDayLandingPageReportConstants.Cart.Name;
				case Pro.BidQH360.Model.BidReport.ColumnName.EKeywordDayLandingPageReport.Order:
					return MKeywordDayLandingPageReportConstants.Order.Name;
				case Pro.BidQH360.Model.BidReport.ColumnName.EKeywordDayLandingPageReport.Payment:
					return MKeywordDayLandingPageReportConstants.Payment.Name;
				case Pro.BidQH360.Model.BidReport.ColumnName.EKeywordDayLandingPageReport.Signup:
					return MKeywordDayLandingPageReportConstants.Signup.Name;
				case Pro.BidQH360.Model.BidReport.ColumnName.EKeywordDayLandingPageReport.Activity:
					return MKeywordDayLandingPageReportConstants.Activity.Name;
				case Pro.BidQH360.Model.BidReport.ColumnName.EKeywordDayLandingPageReport.TConv1:
					return MKeywordDayLandingPageReportConstants.TConv1.Name;
				case Pro.BidQH360.Model.BidReport.ColumnName.EKeywordDayLandingPageReport.TConv2:
					return MKeywordDayLandingPageReportConstants.TConv2.Name;
				case Pro.BidQH360.Model.BidReport.ColumnName.EKeywordDayLandingPageReport.TConv3:
					return MKeywordDayLandingPageReportConstants.TConv3.Name;
				default:
					// Any value outside the listed members, such as a number cast to the enum,
					// lands here and throws a plain System.Exception, so a caller must catch that
					// type or a base of it.
					throw new Exception("Error E0025:不支持此列");
			}
		}
		
		
		/// <summary>
		/// 想对于原实例做一次深拷贝
		/// </summary>
		/// <returns>深拷贝的实例</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MKeywordDayLandingPageReportBase Copy()
		{
			// Copy always builds the base type, so calling it on a derived instance returns a
			// MKeywordDayLandingPageReportBase without any derived state; the new instance has no
			// subscribers, so the setter events below reach no one.
			MKeywordDayLandingPageReportBase tOther = new MKeywordDayLandingPageReportBase();
			// Going through the setters marks every Is flag true on the copy, whatever the source
			// flags were: a source with only AccountId assigned yields a copy with all 27 flags
			// set. The getters are virtual, so a derived override decides the value copied.
			tOther.AccountId = AccountId;
			tOther.PlanId = PlanId;
			tOther.GroupId = GroupId;
			tOther.KeywordId = KeywordId;
			tOther.IdeaId = IdeaId;
			// Strings are immutable in .NET, so sharing the Searchword reference does not let one
			// instance change the other's text.
			tOther.Searchword = Searchword;
			tOther.Device = Device;
			tOther.ReportDate = ReportDate;
			tOther.ClickWx = ClickWx;
			tOther.ClickBtnWx = ClickBtnWx;
			tOther.CopyWx = CopyWx;
			tOther.OpenWx = OpenWx;
			tOther.ScanWx = ScanWx;
			tOther.Submit = Submit;
			tOther.Phone = Phone;
			tOther.Download = Download;
			tOther.Register = Register;
			tOther.Login = Login;
			tOther.Dialogue = Dialogue;
			tOther.Cart = Cart;
			tOther.Order = Order;
			tOther.Payment = Payment;
			tOther.Signup = Signup;
			tOther.Activity = Activity;
			tOther.TConv1 = TConv1;
			tOther.TConv2 = TConv2;
			tOther.TConv3 = TConv3;
			// The copy does not share the source's PropertyChanged handlers; any listener must
			// subscribe to the copy separately.
			return tOther;
		}
	}

}
