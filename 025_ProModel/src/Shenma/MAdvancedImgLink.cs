/*
 * Holds one image-link record as a change-tracked object that UI bindings can follow. Each
 * editable column has a current value, a Backup copy and a ColumnState tag. Every public setter
 * stores only a value that differs, sets that column's Is flag and raises PropertyChanged; the Set
 * methods write the raw field and do neither. Create fills a fresh record whose backups equal its
 * values, and Edit copies chosen columns from another instance, normalizes URLs and then calls
 * SetTag, which compares values with backups to set the column tags and the record-level Tag.
 * UpdateBackup commits the current values as the new baseline, and RevertBackup restores it.
 */
using System;
using Pro.Common.Extensions;
using System.Collections.Generic;
using System.ComponentModel;
using Pro.Model.Enum;
using Pro.Common;
using ColumnState = Pro.Model.Enum.ShenmaEnum.ColumnState;
using OnlineStatus = Pro.Model.Enum.ShenmaEnum.OnlineStatus;
using OnlineType = Pro.Model.Enum.ShenmaEnum.OnlineType;
using Status = Pro.Model.Enum.ShenmaEnum.Status;
namespace Pro.Model.Shenma
{
    /// <summary>
    /// MAdvancedImgLink
    /// </summary>		
	public class MAdvancedImgLink : INotifyPropertyChanged
	{
		#region Properties

		/// <summary>
		/// Set to true by the NegativeReason setter on a real change. Unlike the other Is fields it
		/// has no public property, so only code in this class can read it.
		/// </summary>
		private bool isnegativereason = false;

		private string negativereason;
	    /// <summary>
		/// 百度修改时的负面理由
		/// </summary>
		public string NegativeReason
		{
			set {
				// The != guard makes assigning the same value again silent: the flag, the field
				// and the event are touched only when the value differs. The flag is set before
				// the field changes and before PropertyChanged fires, so a handler already sees
				// the flag as true.
				if (value != negativereason) {
	                isnegativereason = true;
		    		negativereason = value;
					NotifyPropertyChanged( "NegativeReason");
				}
			}
			get { return negativereason; }
		}

		private long advancedimglinkid;
	    /// <summary>
		/// 百度图片链接id 0表示未创建,>0表示百度返回的id
		/// </summary>
		public long AdvancedImgLinkID
		{
			set {
				// Holds 0 until an id is assigned, and Create writes 0 into the field. Because the
				// comparison is on long, setting 0 again on a new record neither flags nor
				// notifies.
				if (value != advancedimglinkid) {
	                IsAdvancedImgLinkID = true;
		    		advancedimglinkid = value;
					NotifyPropertyChanged( "AdvancedImgLinkID");
				}
			}
			get { return advancedimglinkid; }
		}

		private string advancedimglinkuuid;
	    /// <summary>
		/// 百度图片链接uuid 
		/// </summary>
		public string AdvancedImgLinkUuid
		{
			set {
				// Strings compare by content with !=, so an equal string held in a separate
				// instance is ignored. Null and an empty string count as different and do flag a
				// change.
				if (value != advancedimglinkuuid) {
	                IsAdvancedImgLinkUuid = true;
		    		advancedimglinkuuid = value;
					NotifyPropertyChanged( "AdvancedImgLinkUuid");
				}
			}
			get { return advancedimglinkuuid; }
		}

		private DateTime createtime;
	    /// <summary>
		/// 创建时间 
		/// </summary>
		public DateTime CreateTime
		{
			set {
				// DateTime inequality compares ticks and ignores Kind, so two times that differ
				// only in Kind are treated as equal and raise nothing.
				if (value != createtime) {
	                IsCreateTime = true;
		    		createtime = value;
					NotifyPropertyChanged( "CreateTime");
				}
			}
			get { return createtime; }
		}

		private string description;
	    /// <summary>
		/// 描述1 
		/// </summary>
		public string Description
		{
			set {
				// Description is one of the eleven columns that Edit, SetTag, UpdateBackup and
				// RevertBackup handle as a triple of value, Backup and Tag.
				if (value != description) {
	                IsDescription = true;
		    		description = value;
					NotifyPropertyChanged( "Description");
				}
			}
			get { return description; }
		}

		private string descriptionbackup;
	    /// <summary>
		/// 描述1 
		/// </summary>
		public string DescriptionBackup
		{
			set {
				// The Backup holds the value last committed by UpdateBackup or by Create. SetTag
				// compares Description with it, and RevertBackup copies it back into Description.
				if (value != descriptionbackup) {
	                IsDescriptionBackup = true;
		    		descriptionbackup = value;
					NotifyPropertyChanged( "DescriptionBackup");
				}
			}
			get { return descriptionbackup; }
		}

		private ColumnState descriptiontag;
	    /// <summary>
		/// 描述1 
		/// </summary>
		public ColumnState DescriptionTag
		{
			set {
				// The Tag is derived state. SetTag writes Changed or UnChanged here from the
				// Description and DescriptionBackup comparison, and UpdateBackup and RevertBackup
				// reset it to UnChanged. A direct assignment is overwritten by the next SetTag
				// while Tag is Default or Update.
				if (value != descriptiontag) {
	                IsDescriptionTag = true;
		    		descriptiontag = value;
					NotifyPropertyChanged( "DescriptionTag");
				}
			}
			get { return descriptiontag; }
		}

		private string destinationurl;
	    /// <summary>
		/// 单元时实际访问位置 
		/// </summary>
		public string DestinationUrl
		{
			set {
				if (value != destinationurl) {
	                IsDestinationUrl = true;
		    		destinationurl = value;
					NotifyPropertyChanged( "DestinationUrl");
				}
			}
			get { return destinationurl; }
		}

		private string destinationurlbackup;
	    /// <summary>
		/// 单元时实际访问位置 
		/// </summary>
		public string DestinationUrlBackup
		{
			set {
				if (value != destinationurlbackup) {
	                IsDestinationUrlBackup = true;
		    		destinationurlbackup = value;
					NotifyPropertyChanged( "DestinationUrlBackup");
				}
			}
			get { return destinationurlbackup; }
		}

		private ColumnState destinationurltag;
	    /// <summary>
		/// 单元时实际访问位置 
		/// </summary>
		public ColumnState DestinationUrlTag
		{
			set {
				if (value != destinationurltag) {
	                IsDestinationUrlTag = true;
		    		destinationurltag = value;
					NotifyPropertyChanged( "DestinationUrlTag");
				}
			}
			get { return destinationurltag; }
		}

		private string displayurl;
	    /// <summary>
		/// 单元展示位置 
		/// </summary>
		public string DisplayUrl
		{
			set {
				if (value != displayurl) {
	                IsDisplayUrl = true;
		    		displayurl = value;
					NotifyPropertyChanged( "DisplayUrl");
				}
			}
			get { return displayurl; }
		}

		private string displayurlbackup;
	    /// <summary>
		/// 单元展示位置 
		/// </summary>
		public string DisplayUrlBackup
		{
			set {
				if (value != displayurlbackup) {
	                IsDisplayUrlBackup = true;
		    		displayurlbackup = value;
					NotifyPropertyChanged( "DisplayUrlBackup");
				}
			}
			get { return displayurlbackup; }
		}

		private ColumnState displayurltag;
	    /// <summary>
		/// 单元展示位置 
		/// </summary>
		public ColumnState DisplayUrlTag
		{
			set {
				if (value != displayurltag) {
	                IsDisplayUrlTag = true;
		    		displayurltag = value;
					NotifyPropertyChanged( "DisplayUrlTag");
				}
			}
			get { return displayurltag; }
		}

		private long groupid;
	    /// <summary>
		/// 单元ID 
		/// </summary>
		public long GroupID
		{
			set {
				// GroupID and Groupuuid are set together by Create but are not part of the backup
				// and tag scheme, so changing them never affects SetTag.
				if (value != groupid) {
	                IsGroupID = true;
		    		groupid = value;
					NotifyPropertyChanged( "GroupID");
				}
			}
			get { return groupid; }
		}

		private string groupuuid;
	    /// <summary>
		/// 单元UUID 
		/// </summary>
		public string Groupuuid
		{
			set {
				if (value != groupuuid) {
	                IsGroupuuid = true;
		    		groupuuid = value;
					NotifyPropertyChanged( "Groupuuid");
				}
			}
			get { return groupuuid; }
		}

		private string img;
	    /// <summary>
		/// 图片
		/// </summary>
		public string Img
		{
			set {
				// Img and ImgUrl are tracked as separate columns, each with its own Backup and
				// Tag, so a change to one never marks the other.
				if (value != img) {
	                IsImg = true;
		    		img = value;
					NotifyPropertyChanged( "Img");
				}
			}
			get { return img; }
		}

		private string imgbackup;
	    /// <summary>
		/// 图片
		/// </summary>
		public string ImgBackup
		{
			set {
				if (value != imgbackup) {
	                IsImgBackup = true;
		    		imgbackup = value;
					NotifyPropertyChanged( "ImgBackup");
				}
			}
			get { return imgbackup; }
		}

		private ColumnState imgtag;
	    /// <summary>
		/// 图片
		/// </summary>
		public ColumnState ImgTag
		{
			set {
				if (value != imgtag) {
	                IsImgTag = true;
		    		imgtag = value;
					NotifyPropertyChanged( "ImgTag");
				}
			}
			get { return imgtag; }
		}

		private string imgurl;
	    /// <summary>
		/// 图片内容存储link，支持http://或者https://(长度为8~1024,支持跟进处理) 
		/// </summary>
		public string ImgUrl
		{
			set {
				// Edit copies this URL exactly as given; none of the scheme handling applied to
				// the display, destination and sub-description URLs runs for it.
				if (value != imgurl) {
	                IsImgUrl = true;
		    		imgurl = value;
					NotifyPropertyChanged( "ImgUrl");
				}
			}
			get { return imgurl; }
		}

		private string imgurlbackup;
	    /// <summary>
		/// 图片内容存储link，支持http://或者https://(长度为8~1024,支持跟进处理) 
		/// </summary>
		public string ImgUrlBackup
		{
			set {
				if (value != imgurlbackup) {
	                IsImgUrlBackup = true;
		    		imgurlbackup = value;
					NotifyPropertyChanged( "ImgUrlBackup");
				}
			}
			get { return imgurlbackup; }
		}

		private ColumnState imgurltag;
	    /// <summary>
		/// 图片内容存储link，支持http://或者https://(长度为8~1024,支持跟进处理) 
		/// </summary>
		public ColumnState ImgUrlTag
		{
			set {
				if (value != imgurltag) {
	                IsImgUrlTag = true;
		    		imgurltag = value;
					NotifyPropertyChanged( "ImgUrlTag");
				}
			}
			get { return imgurltag; }
		}

		private bool isadvancedimglinkid = false;
	    /// <summary>
		/// 是否修改百度图片链接id 0表示未创建,>0表示百度返回的id
		/// </summary>
		public bool IsAdvancedImgLinkID{
			// Plain flag with no change check and no event. The AdvancedImgLinkID setter sets it
			// to true on a real change, and nothing in this class sets it back to false, so it
			// stays true across later edits until a caller clears it.
			set{ isadvancedimglinkid=value; }
			get{ return isadvancedimglinkid; }
		}

		private bool isadvancedimglinkuuid = false;
	    /// <summary>
		/// 是否修改百度图片链接uuid 
		/// </summary>
		public bool IsAdvancedImgLinkUuid{
			set{ isadvancedimglinkuuid=value; }
			get{ return isadvancedimglinkuuid; }
		}

		private bool iscreatetime = false;
	    /// <summary>
		/// 是否修改创建时间 
		/// </summary>
		public bool IsCreateTime{
			set{ iscreatetime=value; }
			get{ return iscreatetime; }
		}

		private bool isdescription = false;
	    /// <summary>
		/// 是否修改描述1 
		/// </summary>
		public bool IsDescription{
			set{ isdescription=value; }
			get{ return isdescription; }
		}

		private bool isdescriptionbackup = false;
	    /// <summary>
		/// 是否修改描述1 
		/// </summary>
		public bool IsDescriptionBackup{
			set{ isdescriptionbackup=value; }
			get{ return isdescriptionbackup; }
		}

		private bool isdescriptiontag = false;
	    /// <summary>
		/// 是否修改描述1 
		/// </summary>
		public bool IsDescriptionTag{
			set{ isdescriptiontag=value; }
			get{ return isdescriptiontag; }
		}

		private bool isdestinationurl = false;
	    /// <summary>
		/// 是否修改单元时实际访问位置 
		/// </summary>
		public bool IsDestinationUrl{
			set{ isdestinationurl=value; }
			get{ return isdestinationurl; }
		}

		private bool isdestinationurlbackup = false;
	    /// <summary>
		/// 是否修改单元时实际访问位置 
		/// </summary>
		public bool IsDestinationUrlBackup{
			set{ isdestinationurlbackup=value; }
			get{ return isdestinationurlbackup; }
		}

		private bool isdestinationurltag = false;
	    /// <summary>
		/// 是否修改单元时实际访问位置 
		/// </summary>
		public bool IsDestinationUrlTag{
			set{ isdestinationurltag=value; }
			get{ return isdestinationurltag; }
		}

		private bool isdisplayurl = false;
	    /// <summary>
		/// 是否修改单元展示位置 
		/// </summary>
		public bool IsDisplayUrl{
			set{ isdisplayurl=value; }
			get{ return isdisplayurl; }
		}

		private bool isdisplayurlbackup = false;
	    /// <summary>
		/// 是否修改单元展示位置 
		/// </summary>
		public bool IsDisplayUrlBackup{
			set{ isdisplayurlbackup=value; }
			get{ return isdisplayurlbackup; }
		}

		private bool isdisplayurltag = false;
	    /// <summary>
		/// 是否修改单元展示位置 
		/// </summary>
		public bool IsDisplayUrlTag{
			set{ isdisplayurltag=value; }
			get{ return isdisplayurltag; }
		}

		private bool isgroupid = false;
	    /// <summary>
		/// 是否修改单元ID 
		/// </summary>
		public bool IsGroupID{
			set{ isgroupid=value; }
			get{ return isgroupid; }
		}

		private bool isgroupuuid = false;
	    /// <summary>
		/// 是否修改单元UUID 
		/// </summary>
		public bool IsGroupuuid{
			set{ isgroupuuid=value; }
			get{ return isgroupuuid; }
		}

		private bool isimg = false;
	    /// <summary>
		/// 是否修改图片
		/// </summary>
		public bool IsImg{
			set{ isimg=value; }
			get{ return isimg; }
		}

		private bool isimgbackup = false;
	    /// <summary>
		/// 是否修改图片
		/// </summary>
		public bool IsImgBackup{
			set{ isimgbackup=value; }
			get{ return isimgbackup; }
		}

		private bool isimgtag = false;
	    /// <summary>
		/// 是否修改图片
		/// </summary>
		public bool IsImgTag{
			set{ isimgtag=value; }
			get{ return isimgtag; }
		}

		private bool isimgurl = false;
	    /// <summary>
		/// 是否修改图片内容存储link，支持http://或者https://(长度为8~1024,支持跟进处理) 
		/// </summary>
		public bool IsImgUrl{
			set{ isimgurl=value; }
			get{ return isimgurl; }
		}

		private bool isimgurlbackup = false;
	    /// <summary>
		/// 是否修改图片内容存储link，支持http://或者https://(长度为8~1024,支持跟进处理) 
		/// </summary>
		public bool IsImgUrlBackup{
			set{ isimgurlbackup=value; }
			get{ return isimgurlbackup; }
		}

		private bool isimgurltag = false;
	    /// <summary>
		/// 是否修改图片内容存储link，支持http://或者https://(长度为8~1024,支持跟进处理) 
		/// </summary>
		public bool IsImgUrlTag{
			set{ isimgurltag=value; }
			get{ return isimgurltag; }
		}


		private bool islocalstate = false;
	    /// <summary>
		/// 是否修改本地状态 　= 1 表示从余额中得到的数据
		/// </summary>
		public bool IsLocalState{
			set{ islocalstate=value; }
			get{ return islocalstate; }
		}

		private bool isonlinestatus = false;
	    /// <summary>
		/// 是否修改 databackup服务识别状态status-firstCheck=-1 -> 一审不通过-??? -> 一审不通过？关键词或URL正在监测-?? -> 一审不通过？关键词或URL监测通过-secondCheck=-2 -> 二审不通过-??? -> 二审不通过？关键词或URL正在监测-?? -> 二审不通过？关键词或URL监测通过-? -> 有效且暂停-0 -> 有效上线0 -> 有效上线？关键词或URL正在监测 -1 -> 有效上线？关键词或URL监测通过 -99 -> 未上线
		/// </summary>
		public bool IsOnlineStatus{
			set{ isonlinestatus=value; }
			get{ return isonlinestatus; }
		}

		private bool ispause = false;
	    /// <summary>
		/// 是否修改计划暂停
		/// </summary>
		public bool IsPause{
			// Distinct from PauseTag: this flag records that the Pause setter ran with a new
			// value, while PauseTag records whether Pause differs from PauseBackup. If Pause is
			// later set back to its backup value, this flag stays true but SetTag writes
			// UnChanged.
			set{ ispause=value; }
			get{ return ispause; }
		}

		private bool ispausebackup = false;
	    /// <summary>
		/// 是否修改计划暂停
		/// </summary>
		public bool IsPauseBackup{
			set{ ispausebackup=value; }
			get{ return ispausebackup; }
		}

		private bool ispausetag = false;
	    /// <summary>
		/// 是否修改计划暂停
		/// </summary>
		public bool IsPauseTag{
			set{ ispausetag=value; }
			get{ return ispausetag; }
		}

		private bool isplanid = false;
	    /// <summary>
		/// 是否修改计划ID 
		/// </summary>
		public bool IsPlanID{
			set{ isplanid=value; }
			get{ return isplanid; }
		}

		private bool isplanuuid = false;
	    /// <summary>
		/// 是否修改计划UUID 
		/// </summary>
		public bool IsPlanuuid{
			set{ isplanuuid=value; }
			get{ return isplanuuid; }
		}

		private bool isrclick = false;
	    /// <summary>
		/// 是否修改点击 
		/// </summary>
		public bool IsRClick{
			set{ isrclick=value; }
			get{ return isrclick; }
		}

		private bool isrcost = false;
	    /// <summary>
		/// 是否修改消费 					
		/// </summary>
		public bool IsRCost{
			set{ isrcost=value; }
			get{ return isrcost; }
		}

		private bool isrcpc = false;
	    /// <summary>
		/// 是否修改平均点击价格 
		/// </summary>
		public bool IsRCpc{
			set{ isrcpc=value; }
			get{ return isrcpc; }
		}

		private bool isrctr = false;
	    /// <summary>
		/// 是否修改平均点击率 
		/// </summary>
		public bool IsRCtr{
			set{ isrctr=value; }
			get{ return isrctr; }
		}

		private bool isrepeattag = false;
	    /// <summary>
		/// 是否修改重复标记
		/// </summary>
		public bool IsRepeatTag{
			set{ isrepeattag=value; }
			get{ return isrepeattag; }
		}

		private bool isrepeattagbackup = false;
	    /// <summary>
		/// 是否修改重复标记
		/// </summary>
		public bool IsRepeatTagBackup{
			set{ isrepeattagbackup=value; }
			get{ return isrepeattagbackup; }
		}

		private bool isrimpression = false;
	    /// <summary>
		/// 是否修改展现量 
		/// </summary>
		public bool IsRImpression{
			set{ isrimpression=value; }
			get{ return isrimpression; }
		}

		private bool issubdescription1 = false;
	    /// <summary>
		/// 是否修改描述2 
		/// </summary>
		public bool IsSubDescription1{
			set{ issubdescription1=value; }
			get{ return issubdescription1; }
		}

		private bool issubdescription1backup = false;
	    /// <summary>
		/// 是否修改描述2 
		/// </summary>
		public bool IsSubDescription1Backup{
			set{ issubdescription1backup=value; }
			get{ return issubdescription1backup; }
		}

		private bool issubdescription1tag = false;
	    /// <summary>
		/// 是否修改描述2 
		/// </summary>
		public bool IsSubDescription1Tag{
			set{ issubdescription1tag=value; }
			get{ return issubdescription1tag; }
		}

		private bool issubdescription2 = false;
	    /// <summary>
		/// 是否修改描述3 
		/// </summary>
		public bool IsSubDescription2{
			set{ issubdescription2=value; }
			get{ return issubdescription2; }
		}

		private bool issubdescription2backup = false;
	    /// <summary>
		/// 是否修改描述3 
		/// </summary>
		public bool IsSubDescription2Backup{
			set{ issubdescription2backup=value; }
			get{ return issubdescription2backup; }
		}

		private bool issubdescription2tag = false;
	    /// <summary>
		/// 是否修改描述3 
		/// </summary>
		public bool IsSubDescription2Tag{
			set{ issubdescription2tag=value; }
			get{ return issubdescription2tag; }
		}

		private bool issubdescriptionurl1 = false;
	    /// <summary>
		/// 是否修改描述URL2 
		/// </summary>
		public bool IsSubDescriptionUrl1{
			set{ issubdescriptionurl1=value; }
			get{ return issubdescriptionurl1; }
		}

		private bool issubdescriptionurl1backup = false;
	    /// <summary>
		/// 是否修改描述URL2 
		/// </summary>
		public bool IsSubDescriptionUrl1Backup{
			set{ issubdescriptionurl1backup=value; }
			get{ return issubdescriptionurl1backup; }
		}

		private bool issubdescriptionurl1tag = false;
	    /// <summary>
		/// 是否修改描述URL2 
		/// </summary>
		public bool IsSubDescriptionUrl1Tag{
			set{ issubdescriptionurl1tag=value; }
			get{ return issubdescriptionurl1tag; }
		}

		private bool issubdescriptionurl2 = false;
	    /// <summary>
		/// 是否修改描述URL3 
		/// </summary>
		public bool IsSubDescriptionUrl2{
			set{ issubdescriptionurl2=value; }
			get{ return issubdescriptionurl2; }
		}

		private bool issubdescriptionurl2backup = false;
	    /// <summary>
		/// 是否修改描述URL3 
		/// </summary>
		public bool IsSubDescriptionUrl2Backup{
			set{ issubdescriptionurl2backup=value; }
			get{ return issubdescriptionurl2backup; }
		}

		private bool issubdescriptionurl2tag = false;
	    /// <summary>
		/// 是否修改描述URL3 
		/// </summary>
		public bool IsSubDescriptionUrl2Tag{
			set{ issubdescriptionurl2tag=value; }
			get{ return issubdescriptionurl2tag; }
		}

		private bool istag = false;
	    /// <summary>
		/// 是否修改本地修改标记 0无修改 1创建 2修改 
		/// </summary>
		public bool IsTag{
			set{ istag=value; }
			get{ return istag; }
		}

		private bool istagbackup = false;
	    /// <summary>
		/// 是否修改本地修改标记 0无修改 1创建 2修改 
		/// </summary>
		public bool IsTagBackup{
			set{ istagbackup=value; }
			get{ return istagbackup; }
		}

		private bool istitle = false;
	    /// <summary>
		/// 是否修改标题
		/// </summary>
		public bool IsTitle{
			set{ istitle=value; }
			get{ return istitle; }
		}

		private bool istitlebackup = false;
	    /// <summary>
		/// 是否修改标题
		/// </summary>
		public bool IsTitleBackup{
			set{ istitlebackup=value; }
			get{ return istitlebackup; }
		}

		private bool istitletag = false;
	    /// <summary>
		/// 是否修改标题
		/// </summary>
		public bool IsTitleTag{
			set{ istitletag=value; }
			get{ return istitletag; }
		}

		private bool isupdatetime = false;
	    /// <summary>
		/// 是否修改更新时间 
		/// </summary>
		public bool IsUpdateTime{
			set{ isupdatetime=value; }
			get{ return isupdatetime; }
		}

		private long localstate;
	    /// <summary>
		/// 本地状态 　= 1 表示从余额中得到的数据
		/// </summary>
		public long LocalState
		{
			set {
				// RevertBackup assigns 0 here through this setter, which flags and notifies only
				// when the state was non-zero.
				if (value != localstate) {
	                IsLocalState = true;
		    		localstate = value;
					NotifyPropertyChanged( "LocalState");
				}
			}
			get { return localstate; }
		}

		private OnlineStatus onlinestatus;
	    /// <summary>
		/// databackup服务识别状态status-firstCheck=-1 -> 一审不通过-??? -> 一审不通过？关键词或URL正在监测-?? -> 一审不通过？关键词或URL监测通过-secondCheck=-2 -> 二审不通过-??? -> 二审不通过？关键词或URL正在监测-?? -> 二审不通过？关键词或URL监测通过-? -> 有效且暂停-0 -> 有效上线0 -> 有效上线？关键词或URL正在监测 -1 -> 有效上线？关键词或URL监测通过 -99 -> 未上线
		/// </summary>
		public OnlineStatus OnlineStatus
		{
			set {
				// Create writes the field directly as the effective state, with no flag. Only
				// later assignments through this setter mark it.
				if (value != onlinestatus) {
	                IsOnlineStatus = true;
		    		onlinestatus = value;
					NotifyPropertyChanged( "OnlineStatus");
				}
			}
			get { return onlinestatus; }
		}

		private Status pause;
	    /// <summary>
		/// 计划暂停
		/// </summary>
		public Status Pause
		{
			set {
				// Pause is the only non-string column in the tracked set. SetTag compares it by
				// enum value with PauseBackup.
				if (value != pause) {
	                IsPause = true;
		    		pause = value;
					NotifyPropertyChanged( "Pause");
				}
			}
			get { return pause; }
		}

		private Status pausebackup;
	    /// <summary>
		/// 计划暂停
		/// </summary>
		public Status PauseBackup
		{
			set {
				// PauseBackup is the committed pause state. Create sets it equal to pause,
				// UpdateBackup copies Pause into it, and RevertBackup copies it back into Pause.
				if (value != pausebackup) {
	                IsPauseBackup = true;
		    		pausebackup = value;
					NotifyPropertyChanged( "PauseBackup");
				}
			}
			get { return pausebackup; }
		}

		private ColumnState pausetag;
	    /// <summary>
		/// 计划暂停
		/// </summary>
		public ColumnState PauseTag
		{
			set {
				if (value != pausetag) {
	                IsPauseTag = true;
		    		pausetag = value;
					NotifyPropertyChanged( "PauseTag");
				}
			}
			get { return pausetag; }
		}

		private long planid;
	    /// <summary>
		/// 计划ID 
		/// </summary>
		public long PlanID
		{
			set {
				// PlanID and Planuuid are set only by Create and Copy in this class. Like the
				// group fields, they take no part in SetTag.
				if (value != planid) {
	                IsPlanID = true;
		    		planid = value;
					NotifyPropertyChanged( "PlanID");
				}
			}
			get { return planid; }
		}

		private string planuuid;
	    /// <summary>
		/// 计划UUID 
		/// </summary>
		public string Planuuid
		{
			set {
				if (value != planuuid) {
	                IsPlanuuid = true;
		    		planuuid = value;
					NotifyPropertyChanged( "Planuuid");
				}
			}
			get { return planuuid; }
		}

		private long rclick;
	    /// <summary>
		/// 点击 
		/// </summary>
		public long RClick
		{
			set {
				// The R statistics (click, cost, cpc, ctr and impression) are zeroed by Create and
				// copied by Copy. Edit, SetTag and the backup methods never touch them.
				if (value != rclick) {
	                IsRClick = true;
		    		rclick = value;
					NotifyPropertyChanged( "RClick");
				}
			}
			get { return rclick; }
		}

		private double rcost;
	    /// <summary>
		/// 消费 					
		/// </summary>
		public double RCost
		{
			set {
				// Double inequality is true when either side is NaN. Assigning NaN therefore sets
				// IsRCost and raises PropertyChanged on every assignment, even when the field
				// already holds NaN.
				if (value != rcost) {
	                IsRCost = true;
		    		rcost = value;
					NotifyPropertyChanged( "RCost");
				}
			}
			get { return rcost; }
		}

		private double rcpc;
	    /// <summary>
		/// 平均点击价格 
		/// </summary>
		public double RCpc
		{
			set {
				if (value != rcpc) {
	                IsRCpc = true;
		    		rcpc = value;
					NotifyPropertyChanged( "RCpc");
				}
			}
			get { return rcpc; }
		}

		private long rctr;
	    /// <summary>
		/// 平均点击率 
		/// </summary>
		public long RCtr
		{
			set {
				if (value != rctr) {
	                IsRCtr = true;
		    		rctr = value;
					NotifyPropertyChanged( "RCtr");
				}
			}
			get { return rctr; }
		}

		private long repeattag;
	    /// <summary>
		/// 重复标记
		/// </summary>
		public long RepeatTag
		{
			set {
				// Create and Edit assign GetAdvancedImgLinkId() here, which returns 0. After Edit
				// the value becomes 0, and the setter fires only if it was non-zero before.
				if (value != repeattag) {
	                IsRepeatTag = true;
		    		repeattag = value;
					NotifyPropertyChanged( "RepeatTag");
				}
			}
			get { return repeattag; }
		}

		private long repeattagbackup;
	    /// <summary>
		/// 重复标记
		/// </summary>
		public long RepeatTagBackup
		{
			set {
				// UpdateBackup commits RepeatTag into this field and RevertBackup restores it into
				// RepeatTag; SetTag does not compare the two.
				if (value != repeattagbackup) {
	                IsRepeatTagBackup = true;
		    		repeattagbackup = value;
					NotifyPropertyChanged( "RepeatTagBackup");
				}
			}
			get { return repeattagbackup; }
		}

		private long rimpression;
	    /// <summary>
		/// 展现量 
		/// </summary>
		public long RImpression
		{
			set {
				if (value != rimpression) {
	                IsRImpression = true;
		    		rimpression = value;
					NotifyPropertyChanged( "RImpression");
				}
			}
			get { return rimpression; }
		}

		private string subdescription1;
	    /// <summary>
		/// 描述2 
		/// </summary>
		public string SubDescription1
		{
			set {
				if (value != subdescription1) {
	                IsSubDescription1 = true;
		    		subdescription1 = value;
					NotifyPropertyChanged( "SubDescription1");
				}
			}
			get { return subdescription1; }
		}

		private string subdescription1backup;
	    /// <summary>
		/// 描述2 
		/// </summary>
		public string SubDescription1Backup
		{
			set {
				if (value != subdescription1backup) {
	                IsSubDescription1Backup = true;
		    		subdescription1backup = value;
					NotifyPropertyChanged( "SubDescription1Backup");
				}
			}
			get { return subdescription1backup; }
		}

		private ColumnState subdescription1tag;
	    /// <summary>
		/// 描述2 
		/// </summary>
		public ColumnState SubDescription1Tag
		{
			set {
				if (value != subdescription1tag) {
	                IsSubDescription1Tag = true;
		    		subdescription1tag = value;
					NotifyPropertyChanged( "SubDescription1Tag");
				}
			}
			get { return subdescription1tag; }
		}

		private string subdescription2;
	    /// <summary>
		/// 描述3
		/// </summary>
		public string SubDescription2
		{
			set {
				if (value != subdescription2) {
	                IsSubDescription2 = true;
		    		subdescription2 = value;
					NotifyPropertyChanged( "SubDescription2");
				}
			}
			get { return subdescription2; }
		}

		private string subdescription2backup;
	    /// <summary>
		/// 描述3
		/// </summary>
		public string SubDescription2Backup
		{
			set {
				if (value != subdescription2backup) {
	                IsSubDescription2Backup = true;
		    		subdescription2backup = value;
					NotifyPropertyChanged( "SubDescription2Backup");
				}
			}
			get { return subdescription2backup; }
		}

		private ColumnState subdescription2tag;
	    /// <summary>
		/// 描述3
		/// </summary>
		public ColumnState SubDescription2Tag
		{
			set {
				if (value != subdescription2tag) {
	                IsSubDescription2Tag = true;
		    		subdescription2tag = value;
					NotifyPropertyChanged( "SubDescription2Tag");
				}
			}
			get { return subdescription2tag; }
		}

		private string subdescriptionurl1;
	    /// <summary>
		/// 描述URL2 
		/// </summary>
		public string SubDescriptionUrl1
		{
			set {
				if (value != subdescriptionurl1) {
	                IsSubDescriptionUrl1 = true;
		    		subdescriptionurl1 = value;
					NotifyPropertyChanged( "SubDescriptionUrl1");
				}
			}
			get { return subdescriptionurl1; }
		}

		private string subdescriptionurl1backup;
	    /// <summary>
		/// 描述URL2 
		/// </summary>
		public string SubDescriptionUrl1Backup
		{
			set {
				if (value != subdescriptionurl1backup) {
	                IsSubDescriptionUrl1Backup = true;
		    		subdescriptionurl1backup = value;
					NotifyPropertyChanged( "SubDescriptionUrl1Backup");
				}
			}
			get { return subdescriptionurl1backup; }
		}

		private ColumnState subdescriptionurl1tag;
	    /// <summary>
		/// 描述URL2 
		/// </summary>
		public ColumnState SubDescriptionUrl1Tag
		{
			set {
				if (value != subdescriptionurl1tag) {
	                IsSubDescriptionUrl1Tag = true;
		    		subdescriptionurl1tag = value;
					NotifyPropertyChanged( "SubDescriptionUrl1Tag");
				}
			}
			get { return subdescriptionurl1tag; }
		}

		private string subdescriptionurl2;
	    /// <summary>
		/// 描述URL3 
		/// </summary>
		public string SubDescriptionUrl2
		{
			set {
				if (value != subdescriptionurl2) {
	                IsSubDescriptionUrl2 = true;
		    		subdescriptionurl2 = value;
					NotifyPropertyChanged( "SubDescriptionUrl2");
				}
			}
			get { return subdescriptionurl2; }
		}

		private string subdescriptionurl2backup;
	    /// <summary>
		/// 描述URL3 
		/// </summary>
		public string SubDescriptionUrl2Backup
		{
			set {
				if (value != subdescriptionurl2backup) {
	                IsSubDescriptionUrl2Backup = true;
		    		subdescriptionurl2backup = value;
					NotifyPropertyChanged( "SubDescriptionUrl2Backup");
				}
			}
			get { return subdescriptionurl2backup; }
		}

		private ColumnState subdescriptionurl2tag;
	    /// <summary>
		/// 描述URL3 
		/// </summary>
		public ColumnState SubDescriptionUrl2Tag
		{
			set {
				if (value != subdescriptionurl2tag) {
	                IsSubDescriptionUrl2Tag = true;
		    		subdescriptionurl2tag = value;
					NotifyPropertyChanged( "SubDescriptionUrl2Tag");
				}
			}
			get { return subdescriptionurl2tag; }
		}

		private OnlineType tag;
	    /// <summary>
		/// 本地修改标记 0无修改 1创建 2修改 
		/// </summary>
		public OnlineType Tag
		{
			set {
				// Tag is the record-level mark. Create sets it to Add, and SetTag moves it between
				// Default and Update only when it already holds one of those two, so an Add record
				// keeps Add through edits.
				if (value != tag) {
	                IsTag = true;
		    		tag = value;
					NotifyPropertyChanged( "Tag");
				}
			}
			get { return tag; }
		}

		private OnlineType tagbackup;
	    /// <summary>
		/// 本地修改标记 0无修改 1创建 2修改 
		/// </summary>
		public OnlineType TagBackup
		{
			set {
				// RevertBackup restores this value into Tag, so reverting a record that was Add at
				// its last commit returns it to Add.
				if (value != tagbackup) {
	                IsTagBackup = true;
		    		tagbackup = value;
					NotifyPropertyChanged( "TagBackup");
				}
			}
			get { return tagbackup; }
		}

		private string title;
	    /// <summary>
		/// 标题
		/// </summary>
		public string Title
		{
			set {
				// Edit copies Title verbatim, and SetTag compares it with TitleBackup.
				if (value != title) {
	                IsTitle = true;
		    		title = value;
					NotifyPropertyChanged( "Title");
				}
			}
			get { return title; }
		}

		private string titlebackup;
	    /// <summary>
		/// 标题
		/// </summary>
		public string TitleBackup
		{
			set {
				if (value != titlebackup) {
	                IsTitleBackup = true;
		    		titlebackup = value;
					NotifyPropertyChanged( "TitleBackup");
				}
			}
			get { return titlebackup; }
		}

		private ColumnState titletag;
	    /// <summary>
		/// 标题
		/// </summary>
		public ColumnState TitleTag
		{
			set {
				if (value != titletag) {
	                IsTitleTag = true;
		    		titletag = value;
					NotifyPropertyChanged( "TitleTag");
				}
			}
			get { return titletag; }
		}

		private DateTime updatetime;
	    /// <summary>
		/// 更新时间 
		/// </summary>
		public DateTime UpdateTime
		{
			set {
				// Edit and RevertBackup stamp this with MyTools.CurrentDateTime(). UpdateBackup
				// does not, so committing leaves the time of the last edit or revert.
				if (value != updatetime) {
	                IsUpdateTime = true;
		    		updatetime = value;
					NotifyPropertyChanged( "UpdateTime");
				}
			}
			get { return updatetime; }
		}

		#endregion

		#region Method

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="negativeReason">百度修改时的负面理由</param>
		public void SetNegativeReason(string negativeReason){
				// Unlike every other Set method, this one assigns through the property. It
				// therefore sets the private isnegativereason flag and raises PropertyChanged when
				// the value differs.
				NegativeReason=negativeReason;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="advancedimglinkid">百度图片链接id 0表示未创建,>0表示百度返回的id</param>
		public void SetAdvancedImgLinkID(long advancedimglinkid){
				// Writes the field directly: no Is flag is set and no PropertyChanged is raised,
				// so a value loaded this way is not seen as modified by code that reads the flags.
				// Each of the following Set methods works the same way for its own field.
				this.advancedimglinkid=advancedimglinkid;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="advancedimglinkuuid">百度图片链接uuid</param>
		public void SetAdvancedImgLinkUuid(string advancedimglinkuuid){
				this.advancedimglinkuuid=advancedimglinkuuid;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="createtime">创建时间</param>
		public void SetCreateTime(DateTime createtime){
				this.createtime=createtime;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="description">描述1</param>
		public void SetDescription(string description){
				this.description=description;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="descriptionbackup">描述1</param>
		public void SetDescriptionBackup(string descriptionbackup){
				this.descriptionbackup=descriptionbackup;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="descriptiontag">描述1</param>
		public void SetDescriptionTag(ColumnState descriptiontag){
				this.descriptiontag=descriptiontag;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="destinationurl">单元时实际访问位置</param>
		public void SetDestinationUrl(string destinationurl){
				this.destinationurl=destinationurl;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="destinationurlbackup">单元时实际访问位置</param>
		public void SetDestinationUrlBackup(string destinationurlbackup){
				this.destinationurlbackup=destinationurlbackup;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="destinationurltag">单元时实际访问位置</param>
		public void SetDestinationUrlTag(ColumnState destinationurltag){
				this.destinationurltag=destinationurltag;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="displayurl">单元展示位置</param>
		public void SetDisplayUrl(string displayurl){
				this.displayurl=displayurl;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="displayurlbackup">单元展示位置</param>
		public void SetDisplayUrlBackup(string displayurlbackup){
				this.displayurlbackup=displayurlbackup;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="displayurltag">单元展示位置</param>
		public void SetDisplayUrlTag(ColumnState displayurltag){
				this.displayurltag=displayurltag;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="groupid">单元ID</param>
		public void SetGroupID(long groupid){
				this.groupid=groupid;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="groupuuid">单元UUID</param>
		public void SetGroupuuid(string groupuuid){
				this.groupuuid=groupuuid;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="img">图片</param>
		public void SetImg(string img){
				this.img=img;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="imgbackup">图片</param>
		public void SetImgBackup(string imgbackup){
				this.imgbackup=imgbackup;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="imgtag">图片</param>
		public void SetImgTag(ColumnState imgtag){
				this.imgtag=imgtag;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="imgurl">图片内容存储link，支持http://或者https://(长度为8~1024,支持跟进处理)</param>
		public void SetImgUrl(string imgurl){
				this.imgurl=imgurl;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="imgurlbackup">图片内容存储link，支持http://或者https://(长度为8~1024,支持跟进处理)</param>
		public void SetImgUrlBackup(string imgurlbackup){
				this.imgurlbackup=imgurlbackup;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="imgurltag">图片内容存储link，支持http://或者https://(长度为8~1024,支持跟进处理)</param>
		public void SetImgUrlTag(ColumnState imgurltag){
				this.imgurltag=imgurltag;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="localstate">本地状态 　= 1 表示从余额中得到的数据</param>
		public void SetLocalState(long localstate){
				this.localstate=localstate;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="onlinestatus">databackup服务识别状态status-firstCheck=-1 -&gt; 一审不通过-??? -&gt; 一审不通过？关键词或URL正在监测-?? -&gt; 一审不通过？关键词或URL监测通过-secondCheck=-2 -&gt; 二审不通过-??? -&gt; 二审不通过？关键词或URL正在监测-?? -&gt; 二审不通过？关键词或URL监测通过-? -&gt; 有效且暂停-0 -&gt; 有效上线0 -&gt; 有效上线？关键词或URL正在监测 -1 -&gt; 有效上线？关键词或URL监测通过 -99 -&gt; 未上线</param>
		public void SetOnlineStatus(OnlineStatus onlinestatus){
				this.onlinestatus=onlinestatus;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="pause">计划暂停</param>
		public void SetPause(Status pause){
				this.pause=pause;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="pausebackup">计划暂停</param>
		public void SetPauseBackup(Status pausebackup){
				this.pausebackup=pausebackup;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="pausetag">计划暂停</param>
		public void SetPauseTag(ColumnState pausetag){
				this.pausetag=pausetag;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="planid">计划ID</param>
		public void SetPlanID(long planid){
				this.planid=planid;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="planuuid">计划UUID</param>
		public void SetPlanuuid(string planuuid){
				this.planuuid=planuuid;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="rclick">点击</param>
		public void SetRClick(long rclick){
				this.rclick=rclick;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="rcost">消费    			</param>
		public void SetRCost(double rcost){
				this.rcost=rcost;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="rcpc">平均点击价格</param>
		public void SetRCpc(double rcpc){
				this.rcpc=rcpc;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="rctr">平均点击率</param>
		public void SetRCtr(long rctr){
				this.rctr=rctr;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="repeattag">重复标记</param>
		public void SetRepeatTag(long repeattag){
				this.repeattag=repeattag;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="repeattagbackup">重复标记</param>
		public void SetRepeatTagBackup(long repeattagbackup){
				this.repeattagbackup=repeattagbackup;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="rimpression">展现量</param>
		public void SetRImpression(long rimpression){
				this.rimpression=rimpression;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="subdescription1">描述2</param>
		public void SetSubDescription1(string subdescription1){
				this.subdescription1=subdescription1;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="subdescription1backup">描述2</param>
		public void SetSubDescription1Backup(string subdescription1backup){
				this.subdescription1backup=subdescription1backup;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="subdescription1tag">描述2</param>
		public void SetSubDescription1Tag(ColumnState subdescription1tag){
				this.subdescription1tag=subdescription1tag;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="subdescription2">描述3</param>
		public void SetSubDescription2(string subdescription2){
				this.subdescription2=subdescription2;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="subdescription2backup">描述3</param>
		public void SetSubDescription2Backup(string subdescription2backup){
				this.subdescription2backup=subdescription2backup;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="subdescription2tag">描述3</param>
		public void SetSubDescription2Tag(ColumnState subdescription2tag){
				this.subdescription2tag=subdescription2tag;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="subdescriptionurl1">描述URL2</param>
		public void SetSubDescriptionUrl1(string subdescriptionurl1){
				this.subdescriptionurl1=subdescriptionurl1;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="subdescriptionurl1backup">描述URL2</param>
		public void SetSubDescriptionUrl1Backup(string subdescriptionurl1backup){
				this.subdescriptionurl1backup=subdescriptionurl1backup;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="subdescriptionurl1tag">描述URL2</param>
		public void SetSubDescriptionUrl1Tag(ColumnState subdescriptionurl1tag){
				this.subdescriptionurl1tag=subdescriptionurl1tag;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="subdescriptionurl2">描述URL3</param>
		public void SetSubDescriptionUrl2(string subdescriptionurl2){
				this.subdescriptionurl2=subdescriptionurl2;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="subdescriptionurl2backup">描述URL3</param>
		public void SetSubDescriptionUrl2Backup(string subdescriptionurl2backup){
				this.subdescriptionurl2backup=subdescriptionurl2backup;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="subdescriptionurl2tag">描述URL3</param>
		public void SetSubDescriptionUrl2Tag(ColumnState subdescriptionurl2tag){
				this.subdescriptionurl2tag=subdescriptionurl2tag;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="tag">本地修改标记 0无修改 1创建 2修改</param>
		public void SetTag(OnlineType tag){
				// An overload of the parameterless SetTag. This one stores the given mark as is,
				// with no comparison against the backups and no column tags recomputed.
				this.tag=tag;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="tagbackup">本地修改标记 0无修改 1创建 2修改</param>
		public void SetTagBackup(OnlineType tagbackup){
				this.tagbackup=tagbackup;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="title">标题</param>
		public void SetTitle(string title){
				this.title=title;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="titlebackup">标题</param>
		public void SetTitleBackup(string titlebackup){
				this.titlebackup=titlebackup;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="titletag">标题</param>
		public void SetTitleTag(ColumnState titletag){
				this.titletag=titletag;		
		}

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="updatetime">更新时间</param>
		public void SetUpdateTime(DateTime updatetime){
				this.updatetime=updatetime;		
		}

        /// <summary>
        /// 复制对象
        /// </summary>
        /// <param name="model">对象</param>
        public void Copy(MAdvancedImgLink model)
        {
            // A null source leaves every field as it was and raises nothing.
            if (model == null)
            {
                return; 
            }
            // Every assignment goes through the public setters. Each value that differs from the
            // target's current one sets its Is flag and raises PropertyChanged, while equal values
            // stay silent. The source's Is flags are not copied.
            AdvancedImgLinkUuid=model.AdvancedImgLinkUuid;
            AdvancedImgLinkID=model.AdvancedImgLinkID;
            Planuuid=model.Planuuid;
            PlanID=model.PlanID;
            Groupuuid=model.Groupuuid;
            GroupID=model.GroupID;
            // Tags are copied as stored rather than recomputed by SetTag, so the target ends with
            // the same ColumnState marks as the source.
            PauseTag=model.PauseTag;
            Pause=model.Pause;
            PauseBackup=model.PauseBackup;
            Tag=model.Tag;
            TagBackup=model.TagBackup;
            RepeatTag=model.RepeatTag;
            RepeatTagBackup=model.RepeatTagBackup;
            OnlineStatus=model.OnlineStatus;
            LocalState=model.LocalState;
            Title=model.Title;
            Img=model.Img;
            ImgUrl=model.ImgUrl;
            Description=model.Description;
            DisplayUrl=model.DisplayUrl;
            DestinationUrl=model.DestinationUrl;
            SubDescription1=model.SubDescription1;
            SubDescriptionUrl1=model.SubDescriptionUrl1;
            SubDescription2=model.SubDescription2;
            SubDescriptionUrl2=model.SubDescriptionUrl2;
            // Backups are copied too, so a later SetTag on the target compares against the
            // source's committed values rather than the target's own earlier ones.
            TitleBackup=model.TitleBackup;
            ImgBackup=model.ImgBackup;
            ImgUrlBackup=model.ImgUrlBackup;
            DescriptionBackup=model.DescriptionBackup;
            DisplayUrlBackup=model.DisplayUrlBackup;
            DestinationUrlBackup=model.DestinationUrlBackup;
            SubDescription1Backup=model.SubDescription1Backup;
            SubDescriptionUrl1Backup=model.SubDescriptionUrl1Backup;
            SubDescription2Backup=model.SubDescription2Backup;
            SubDescriptionUrl2Backup=model.SubDescriptionUrl2Backup;
            TitleTag=model.TitleTag;
            ImgTag=model.ImgTag;
            ImgUrlTag=model.ImgUrlTag;
            DescriptionTag=model.DescriptionTag;
            DisplayUrlTag=model.DisplayUrlTag;
            DestinationUrlTag=model.DestinationUrlTag;
            SubDescription1Tag=model.SubDescription1Tag;
            SubDescriptionUrl1Tag=model.SubDescriptionUrl1Tag;
            SubDescription2Tag=model.SubDescription2Tag;
            SubDescriptionUrl2Tag=model.SubDescriptionUrl2Tag;
            // The statistics are copied even though no other method here edits them, so Copy is
            // the only path besides Create that changes them.
            RCtr=model.RCtr;
            RImpression=model.RImpression;
            RClick=model.RClick;
            RCpc=model.RCpc;
            RCost=model.RCost;
            CreateTime=model.CreateTime;
            UpdateTime=model.UpdateTime;
            // NegativeReason is assigned through its property, so the private isnegativereason
            // flag is set when the reason differs.
            NegativeReason=model.NegativeReason;
        }

        /// <summary>
        /// 创建一个对象
        /// </summary>
        public void Create(string planuuid, long planid, string groupuuid, long groupid, Status pause)
        {
            // Fields are written directly, so Create sets no Is flags and raises no
            // PropertyChanged. A new uuid from MyTools.NewGuid() identifies the record while the
            // id stays 0.
            this.advancedimglinkuuid = MyTools.NewGuid();
            this.advancedimglinkid = 0;
            this.planuuid = planuuid;
            this.planid = planid;
            this.groupuuid = groupuuid;
            this.groupid = groupid;
            this.pause = pause;
            // Content columns start as String.Empty rather than null, and their backups copy these
            // values below. A later null assignment would therefore differ from the empty backup
            // under string !=.
            this.title = String.Empty;
            this.img = String.Empty;
            this.imgurl = String.Empty;
            this.description = String.Empty;
            this.displayurl = String.Empty;
            this.destinationurl = String.Empty;
            this.subdescription1 = String.Empty;
            this.subdescriptionurl1 = String.Empty;
            this.subdescription2 = String.Empty;
            this.subdescriptionurl2 = String.Empty;
            // The backup of each tracked column is set equal to its value, so the record starts
            // with no column differing from its backup.
            this.pausebackup = this.pause;
            // Tag starts as Add and TagBackup copies it. Because SetTag recomputes only when Tag
            // is Default or Update, Edit does not set the column tags of a new record.
            this.tag = OnlineType.Add;
            this.tagbackup = this.tag;
            this.repeattag = 0;
            this.repeattagbackup = this.repeattag;
            // Online status starts as the effective state and local state as 0, both written
            // without flags.
            this.onlinestatus = OnlineStatus.Shenma_AdvancedImgLink_Effective;
            this.localstate = 0;
            this.titlebackup = this.title;
            this.imgbackup = this.img;
            this.imgurlbackup = this.imgurl;
            this.descriptionbackup = this.description;
            this.displayurlbackup = this.displayurl;
            this.destinationurlbackup = this.destinationurl;
            this.subdescription1backup = this.subdescription1;
            this.subdescriptionurl1backup = this.subdescriptionurl1;
            this.subdescription2backup = this.subdescription2;
            this.subdescriptionurl2backup = this.subdescriptionurl2;
            // Both timestamps come from MyTools.CurrentDateTime(), so a new record carries its
            // creation time as its first update time.
            this.createtime = MyTools.CurrentDateTime();
            this.rctr = 0;
            this.rimpression = 0;
            this.rclick = 0;
            this.rcpc = 0;
            this.rcost = 0;
            // Create does not reset the eleven column tags, negativereason or the Is flags. On an
            // instance that held earlier data, they keep their previous values.
            this.updatetime = MyTools.CurrentDateTime();

            // repeattag takes the value of GetAdvancedImgLinkId(), which in this class is 0, and
            // its backup is copied again so the pair still agree.
            this.repeattag = GetAdvancedImgLinkId();
            this.repeattagbackup = this.repeattag;
        }

        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="data">数据来源</param>
        /// <param name="columns">要编辑的列</param>
        public void Edit(MAdvancedImgLink data, params EAdvancedImgLink[] columns)
        {
            // An omitted, null or empty column list means all eleven editable columns. An explicit
            // list copies only those columns, so Edit(src, EAdvancedImgLink.Title) changes Title
            // and leaves the rest as they are.
            if (columns == null || columns.Length == 0)
            {
                columns = new EAdvancedImgLink[]
                    {
                        EAdvancedImgLink.Pause,
                        EAdvancedImgLink.Title,
                        EAdvancedImgLink.Img,
                        EAdvancedImgLink.ImgUrl,
                        EAdvancedImgLink.Description,
                        EAdvancedImgLink.DisplayUrl,
                        EAdvancedImgLink.DestinationUrl,
                        EAdvancedImgLink.SubDescription1,
                        EAdvancedImgLink.SubDescriptionUrl1,
                        EAdvancedImgLink.SubDescription2,
                        EAdvancedImgLink.SubDescriptionUrl2
                    };
            }
            // data is read for each listed column, so it must not be null when at least one column
            // is processed. A column listed twice is copied twice with the same result, and a
            // value with no case below is skipped.
            foreach (var c in columns)
            {
                switch (c)
                {
                    case EAdvancedImgLink.Pause:
                        // Each case assigns through the public setter, which sets the Is flag and
                        // raises PropertyChanged only for a differing value. Column tags are not
                        // touched here; SetTag recomputes them after the loop.
                        Pause = data.Pause;
                        break;
                    case EAdvancedImgLink.Title:
                        Title = data.Title;
                        break;
                    case EAdvancedImgLink.Img:
                        Img = data.Img;
                        break;
                    case EAdvancedImgLink.ImgUrl:
                        ImgUrl = data.ImgUrl;
                        break;
                    case EAdvancedImgLink.Description:
                        Description = data.Description;
                        break;
                    case EAdvancedImgLink.DisplayUrl:
                        DisplayUrl = data.DisplayUrl;
                        // A null or empty display URL is kept as is, and no scheme handling runs.
                        if (String.IsNullOrEmpty(DisplayUrl))
                        {
                            break;
                        }
                        // Scheme removal works on the value already stored, so the setter fires
                        // once for the copied value and again for each removal.
                        if (DisplayUrl.StartsWith("https://"))
                        {
                            DisplayUrl = DisplayUrl.Remove(0, 8);
                        }
                        if (DisplayUrl.StartsWith("http://"))
                        {
                            DisplayUrl = DisplayUrl.Remove(0, 7);
                        }
                        break;
                    case EAdvancedImgLink.DestinationUrl:
                        DestinationUrl = data.DestinationUrl;
                        if (String.IsNullOrEmpty(DestinationUrl))
                        {
                            break;
                        }
                        if (DestinationUrl.StartsWith("http://") || DestinationUrl.StartsWith("https://"))
                        {
                            DestinationUrl = DestinationUrl.TrimBlank();
                        }
                        else
                        {
                            DestinationUrl = "http://" + DestinationUrl.TrimBlank();
                        }
                        break;
                    case EAdvancedImgLink.SubDescription1:
                        SubDescription1 = data.SubDescription1;
                        break;
                    case EAdvancedImgLink.SubDescriptionUrl1:
                        SubDescriptionUrl1 = data.SubDescriptionUrl1;
                        if (String.IsNullOrEmpty(SubDescriptionUrl1))
                        {
                            break;
                        }
                        if (SubDescriptionUrl1.StartsWith("http://") || SubDescriptionUrl1.StartsWith("https://"))
                        {
                            SubDescriptionUrl1 = SubDescriptionUrl1.TrimBlank();
                        }
                        else
                        {
                            SubDescriptionUrl1 = "http://" + SubDescriptionUrl1.TrimBlank();
                        }
                        break;
                    case EAdvancedImgLink.SubDescription2:
                        SubDescription2 = data.SubDescription2;
                        break;
                    case EAdvancedImgLink.SubDescriptionUrl2:
                        SubDescriptionUrl2 = data.SubDescriptionUrl2;
                        // Written as a nested condition instead of an early break, with the same
                        // outcome as the SubDescriptionUrl1 case.
                        if (!String.IsNullOrEmpty(SubDescriptionUrl2))
                        {
                            if (SubDescriptionUrl2.StartsWith("http://") || SubDescriptionUrl2.StartsWith("https://"))
                            {
                                SubDescriptionUrl2 = SubDescriptionUrl2.TrimBlank();
                            }
                            else
                            {
                                SubDescriptionUrl2 = "http://" + SubDescriptionUrl2.TrimBlank();
                            }
                        }
                        break;
                }
            }
	        // SetTag runs after all columns are copied, so the column tags and the record Tag
	        // reflect the final values against their backups. For a record still marked Add, it
	        // changes nothing.
	        SetTag();
            // RepeatTag is reset to GetAdvancedImgLinkId(), which returns 0, on every Edit.
            RepeatTag = GetAdvancedImgLinkId();
            // UpdateTime is stamped on every Edit, even when no column actually changed. It raises
            // PropertyChanged unless the new time equals the old one.
            UpdateTime = MyTools.CurrentDateTime();
        }

        /// <summary>
        /// 还原为备份中的值
        /// </summary>
        public void RevertBackup()
        {
            // Each value is restored from its backup, and its column tag is set to UnChanged
            // directly without calling SetTag. All writes go through setters, so only values that
            // actually differ raise PropertyChanged.
            Pause = PauseBackup;
            PauseTag = ColumnState.UnChanged;
            // Tag returns to TagBackup, so a record whose last commit was Default goes back to
            // Default even if SetTag had marked it Update.
            Tag = TagBackup;
            // RepeatTag is restored from its committed copy, undoing the reset to 0 that Edit
            // performs.
            RepeatTag = RepeatTagBackup;
            Title = TitleBackup;
            TitleTag = ColumnState.UnChanged;
            Img = ImgBackup;
            ImgTag = ColumnState.UnChanged;
            ImgUrl = ImgUrlBackup;
            ImgUrlTag = ColumnState.UnChanged;
            Description = DescriptionBackup;
            DescriptionTag = ColumnState.UnChanged;
            DisplayUrl = DisplayUrlBackup;
            DisplayUrlTag = ColumnState.UnChanged;
            DestinationUrl = DestinationUrlBackup;
            DestinationUrlTag = ColumnState.UnChanged;
            SubDescription1 = SubDescription1Backup;
            SubDescription1Tag = ColumnState.UnChanged;
            SubDescriptionUrl1 = SubDescriptionUrl1Backup;
            SubDescriptionUrl1Tag = ColumnState.UnChanged;
            SubDescription2 = SubDescription2Backup;
            SubDescription2Tag = ColumnState.UnChanged;
            SubDescriptionUrl2 = SubDescriptionUrl2Backup;
            SubDescriptionUrl2Tag = ColumnState.UnChanged;
            // LocalState is cleared to 0 and UpdateTime is stamped. Neither has a backup, so their
            // earlier values are not restored. The backups themselves are left as they were.
            LocalState = 0;
            UpdateTime = MyTools.CurrentDateTime();
        }

        /// <summary>
        /// 设置修改标记
        /// </summary>
        /// <returns>修改标记</returns>
        public OnlineType SetTag()
        {
            //Tag --> 0无修改 1创建 2修改
            if ((Tag== OnlineType.Default || Tag == OnlineType.Update))
            {
                // Only Default and Update records are recomputed. For Add or any other mark, the
                // column tags are left untouched and the method just returns the current Tag.
                // result turns true once any of the eleven columns differs, but every column is
                // still checked so each tag is written.
                var result = false;
                //----------------------------------------------
                if (Pause != PauseBackup)
                {
                    // If Pause differs from its backup, PauseTag becomes Changed. If Pause is set
                    // back to PauseBackup and SetTag runs again, it becomes UnChanged, so the tag
                    // follows the values rather than the history of edits.
                    PauseTag = ColumnState.Changed;
                    result = true;
                }
                else
                {
                    PauseTag = ColumnState.UnChanged;
                }
                //----------------------------------------------
                if(Title != TitleBackup)
                {
                    // String != compares contents, so null versus empty counts as changed, while
                    // identical text in separate instances does not.
                    TitleTag = ColumnState.Changed;
                    result = true;
                }
                else
                {
                    TitleTag = ColumnState.UnChanged;
                }
                //----------------------------------------------
                if(Img != ImgBackup)
                {
                    ImgTag = ColumnState.Changed;
                    result = true;
                }
                else
                {
                    ImgTag = ColumnState.UnChanged;
                }
                //----------------------------------------------
                if (ImgUrl != ImgUrlBackup)
                {
                    ImgUrlTag = ColumnState.Changed;
                    result = true;
                }
                else
                {
                    ImgUrlTag = ColumnState.UnChanged;
                }
                //----------------------------------------------
                if (Description != DescriptionBackup)
                {
                    DescriptionTag = ColumnState.Changed;
                    result = true;
                }
                else
                {
                    DescriptionTag = ColumnState.UnChanged;
                }
                //----------------------------------------------
                if(DisplayUrl != DisplayUrlBackup)
                {
                    DisplayUrlTag = ColumnState.Changed;
                    result = true;
                }
                else
                {
                    DisplayUrlTag = ColumnState.UnChanged;
                }
                //----------------------------------------------
                if(DestinationUrl != DestinationUrlBackup)
                {
                    DestinationUrlTag = ColumnState.Changed;
                    result = true;
                }
                else
                {
                    DestinationUrlTag = ColumnState.UnChanged;
                }
                //----------------------------------------------
                if(SubDescription1 != SubDescription1Backup)
                {
                    SubDescription1Tag = ColumnState.Changed;
                    result = true;
                }
                else
                {
                    SubDescription1Tag = ColumnState.UnChanged;
                }
                //----------------------------------------------
                if(SubDescriptionUrl1 != SubDescriptionUrl1Backup)
                {
                    SubDescriptionUrl1Tag = ColumnState.Changed;
                    result = true;
                }
                else
                {
                    SubDescriptionUrl1Tag = ColumnState.UnChanged;
                }
                //----------------------------------------------
                if(SubDescription2 != SubDescription2Backup)
                {
                    SubDescription2Tag = ColumnState.Changed;
                    result = true;
                }
                else
                {
                    SubDescription2Tag = ColumnState.UnChanged;
                }
                //----------------------------------------------
                if(SubDescriptionUrl2 != SubDescriptionUrl2Backup)
                {
                    SubDescriptionUrl2Tag = ColumnState.Changed;
                    result = true;
                }
                else
                {
                    SubDescriptionUrl2Tag = ColumnState.UnChanged;
                }
                //----------------------------------------------
                if (result)
                {
                    // Any changed column marks the whole record Update. With none, it drops back
                    // to Default, so undoing every edit by hand returns Default without
                    // RevertBackup.
                    Tag = OnlineType.Update;
                }
                else
                {
                    Tag = OnlineType.Default;
                }
            }
            // Returns the mark after recomputation, or the unchanged mark when the record was
            // neither Default nor Update. Tag is set through its setter, so IsTag and
            // PropertyChanged fire only on a real change.
            return Tag;
        }

        /// <summary>
        /// 扩展条件备份
        /// </summary>
        public void UpdateBackup()
        {
            // Commits the current values as the new baseline and marks every column UnChanged. A
            // following SetTag on a Default or Update record then reports Default until something
            // is edited again.
            PauseBackup = Pause;
            PauseTag = ColumnState.UnChanged;
            // Tag itself is not reset here. TagBackup copies it as is, so a record marked Add or
            // Update keeps that mark until SetTag or a caller changes it.
            TagBackup = Tag;
            // RepeatTag, LocalState and UpdateTime are not compared by SetTag. Of these, only
            // RepeatTag has a committed copy, taken here.
            RepeatTagBackup = RepeatTag;
            TitleBackup = Title;
            TitleTag = ColumnState.UnChanged;
            ImgBackup = Img;
            ImgTag = ColumnState.UnChanged;
            ImgUrlBackup = ImgUrl;
            ImgUrlTag = ColumnState.UnChanged;
            DescriptionBackup = Description;
            DescriptionTag = ColumnState.UnChanged;
            DisplayUrlBackup = DisplayUrl;
            DisplayUrlTag = ColumnState.UnChanged;
            DestinationUrlBackup = DestinationUrl;
            DestinationUrlTag = ColumnState.UnChanged;
            SubDescription1Backup = SubDescription1;
            SubDescription1Tag = ColumnState.UnChanged;
            SubDescriptionUrl1Backup = SubDescriptionUrl1;
            SubDescriptionUrl1Tag = ColumnState.UnChanged;
            SubDescription2Backup = SubDescription2;
            SubDescription2Tag = ColumnState.UnChanged;
            SubDescriptionUrl2Backup = SubDescriptionUrl2;
            SubDescriptionUrl2Tag = ColumnState.UnChanged;
        }



        //----------------------------------------------
        /// <summary>
        /// 获取图片链接ID
        /// </summary>
        /// <returns>图片链接ID</returns>
        private long GetAdvancedImgLinkId()
        {
            // Returns 0 in every case, so Create and Edit both set RepeatTag to 0 through it.
            return 0;
        }

		#endregion

        #region Notify

        /// <summary>
        /// 事件绑定
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// 事件触发
        /// </summary>
        /// <param name="info">属性名</param>
        public void NotifyPropertyChanged(string info)
        {
            // Raises PropertyChanged with this object as sender and the given name; with no
            // handler attached, nothing happens. Every public setter calls this after storing its
            // new value, so handlers read the updated property.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion
    }
}
