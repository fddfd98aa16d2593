/*
 * Holds one bid outcome, with its finish time, completion status, keyword ID and account ID, in
 * the form BidResultAlarmManager consumes: it groups results by AccountId and throttles them by
 * FinishTime.
 */
using Pro.Bidding.Enum;
using System.Runtime.CompilerServices;

namespace Pro.BidSogou.BidManager
{
    public class BidTaskResult
    {
        private System.DateTime _finishTime;
        private Pro.Bidding.Enum.BidEnum.ECompleteStatus _resStatus;
        private long _keywordId;
        /// <summary>
        /// This field is public as well as exposed through AccountId, so it can be written without
        /// going through the property.
        /// </summary>
        public long _accountId;
        public System.DateTime FinishTime {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _finishTime;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _finishTime = value; }
        }
        public Pro.Bidding.Enum.BidEnum.ECompleteStatus ResStatus {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _resStatus;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _resStatus = value; }
        }
        public long KeywordId {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _keywordId;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _keywordId = value; }
        }
        public long AccountId {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _accountId;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _accountId = value; }
        }
        /// <summary>
        /// FinishTime defaults to the moment of construction and the status defaults to Success. A
        /// result left unchanged therefore falls into the alarm manager's default case and re-arms
        /// the non-price alarm flags.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BidTaskResult()
        {
            FinishTime = System.DateTime.Now;
            ResStatus = Pro.Bidding.Enum.BidEnum.ECompleteStatus.Success;
            KeywordId = 0;
            _accountId = 0;
        }
    }
}
