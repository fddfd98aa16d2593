/*
 * Holds one keyword-ranking request (account, region, device and keyword) together with a
 * manual-reset event and slots for its result. The caller fills either ResultPostion or
 * ResultBean, depending on the channel type, and HavePostion reports whether that slot holds a
 * value.
 */
using Jwsem.qh360api.Common;
using Pro.Bidding.Model;
using System;
using System.Threading;

namespace Pro.BidQH360.BidManager.Model
{
    public class MQueue
    {
        public long AccountID { get; private set; }
        public int Region { get; private set; }
        public Bidding.Enum.BidEnum.EDeviceType Device { get; private set; }
        public long KeywordID { get; private set; }
        public string Keyword { get; private set; }
        internal ManualResetEvent WaitSignal { get; private set; }
        /// <summary>
        /// WaitEvent, GetFinishEvent and CompleteEvent all return the same WaitSignal instance, so
        /// setting, resetting or waiting on any one of them acts on all of them.
        /// </summary>
        internal ManualResetEvent WaitEvent => WaitSignal;
        internal ManualResetEvent GetFinishEvent() => WaitSignal;
        internal ManualResetEvent CompleteEvent => WaitSignal;
        public MRegionCodeItem RegionItem { get; set; }
        public Bidding.Model.Algorithm.MCancelToken MCancle { get; set; }

        public Enum.AccountChannelType ChannelType { get; set; }
        private string resultHtml = string.Empty;
        public string ResultHtml { get => resultHtml; set { resultHtml = value; } }
        /// <summary>
        /// Because this starts as a new instance, HavePostion returns true for a preview account
        /// unless ResultBean is explicitly set to null.
        /// </summary>
        public Platform.MPreviewSemAd ResultBean { get; set; } = new Platform.MPreviewSemAd();
        public MAdPostion ResultPostion { get; set; }

        public bool HavePostion()
        {
            // Only the slot that matches the channel is checked; for example, an API account with
            // a filled ResultBean but a null ResultPostion returns false.
            if (ChannelType == Enum.AccountChannelType.ApiAccount)
            {
                if (ResultPostion == null)
                    return false;
                else return true;
            }
            else if (ChannelType == Enum.AccountChannelType.PreviewAccount)
            {
                if (ResultBean == null)
                    return false;
                else
                    return true;
            }
            // Any other channel type always yields false.
            return false;
        }
        public MQueue(Bidding.Enum.BidEnum.EDeviceType device, int region, long keywordid, string keyword, long _accountID)
        {
            Device = device;
            Region = region;
            Keyword = keyword;
            KeywordID = keywordid;
            // The event starts unsignaled, so threads waiting on it block until it is set.
            WaitSignal = new ManualResetEvent(false);
            AccountID = _accountID;
        }
    }
}
