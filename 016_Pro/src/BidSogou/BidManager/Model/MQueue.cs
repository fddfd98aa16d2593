/*
 * Holds one keyword ranking lookup for the Sogou bidding queue: the account, keyword, region and
 * device to search, plus the places where results are written back as raw HTML and as a parsed
 * MPreviewSemAd. Each instance gets a fresh GUID as ItemId at construction. ToString, GetHashCode
 * and Equals all use that string, so queue items are told apart by ItemId alone. A
 * ManualResetEvent lets one thread block on ManResetEvent until another thread signals it.
 */
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;	
using System;

using Pro.Bidding.Model.Algorithm;
using Pro.Bidding.Enum;
using Pro.BidSogou.Common;
using Pro.BidSogou.BidManager.Enum;
using MPreviewSemAd = Pro.BidQH360.Platform.MPreviewSemAd;
using MPreviewSemAdItem = Pro.BidQH360.Platform.MPreviewSemAdItem;
using Jwsem.sogouapi;
using System.Threading;

namespace Pro.BidSogou.BidManager.Model
{
    public partial class MQueue
    {
        /// <summary>
        /// Result fields start as an empty string and an empty MPreviewSemAd rather than null, and
        /// IsSearched starts false. The event starts unsignaled, so a WaitOne blocks until Set is
        /// called. ItemId is assigned last from MyTools.NewGuid, replacing the empty string set
        /// first.
        /// </summary>
        public MQueue(Pro.Bidding.Enum.BidEnum.EDeviceType device,int region,string keyword,long _accountID)
        {
            this.ItemId = string.Empty;
            this._strHtml = string.Empty;
            this._mResult = new MPreviewSemAd();

            this.Device = device;
            this.Region = region;
            this.Keyword = keyword;
            this.IsSearched =false ;
            this._accountID = _accountID;

             this.ManResetEvent = new System.Threading.ManualResetEvent(false);
            this.ItemId = Pro.Common.MyTools.NewGuid();
        }

        #region 变量

        private long _accountID;
        internal long AccountID
        {
            get { return _accountID; }
        }

        private string _itemId;
        public string ItemId
        {
            get { return _itemId; }
            set { _itemId = value; }
        }

        /// <summary>
        /// 关键词ID
        /// </summary>
        public long KeywordID { get; set; }

        /// <summary>
        /// 关键
        /// </summary>
        public string Keyword { get; set; }

        /// <summary>
        /// 地域
        /// </summary>
        public int Region { get; set; }

        /// <summary>
        ///地域对应的IP信息
        /// </summary>
        public  RegionBiddingItemSogou RegionItem { get; set; }

        /// <summary>
        /// 设备类型
        /// </summary> 
        public Pro.Bidding.Enum.BidEnum.EDeviceType Device { get; set; }

        /// <summary>
        /// 撤回令牌
        /// </summary>
        public    MCancelToken MCancle { get; set; }

        /// <summary>
        /// 账户类别
        /// </summary>
        public AccountChannelType ChannelType { get; set; }

        /// <summary>
        /// 是否搜索状态
        /// </summary>
        public  bool IsSearched { get; set; }

        private string _strHtml;
        /// <summary>
        /// 排名结果页
        /// </summary>
        public string ResultHtml
        {
              get { return _strHtml; }
            set { _strHtml = value; }
        }

        //手机排名的信号
        private ManualResetEvent _mre;
        /// <summary>
        /// Settable only inside MQueue; other code can Set, Reset or wait on the event but cannot
        /// swap it for another one.
        /// </summary>
        internal ManualResetEvent ManResetEvent
        {
            get { return _mre; }
            private set { _mre = value; }
        }

        /// <summary>
        /// 手机排名信息结果
        /// </summary>
        private Pro.BidQH360.Platform.MPreviewSemAd _mResult;
        public Pro.BidQH360.Platform.MPreviewSemAd ResultBean
        {
            get { return _mResult; }
            set { _mResult = value; }
        }

        #endregion

        /// <summary>
        /// Returns ItemId itself, so ItemId must not be null: a null ItemId makes this call throw,
        /// and GetHashCode and Equals with it.
        /// </summary>
        public override string ToString()
        {
            return _itemId.ToString();

        }
        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }
        /// <summary>
        /// Any object whose ToString returns the same text as this ItemId counts as equal, not only
        /// another MQueue. For two MQueue items this means equal ItemIds, which matches the hash
        /// built from ItemId.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj != null && obj.ToString() == this.ToString();
        }
    }
}
