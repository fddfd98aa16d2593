/*
 * Keyword entity extending MBidKeywordBase with two snapshot paths and a conversion into an
 * MBidRKeyword record. Each path can be written in two ways: the property setter, which also
 * raises its Is flag to mark it assigned, and a Set method, which stores the value and leaves the
 * flag alone. Convert copies identity, status, report and name fields from the keyword. The
 * supplied MBidRuleCurrent then overrides each price-related field only where the rule's matching
 * flag is true. The result gets a fresh UID and current local timestamps, so each call yields a
 * distinct record.
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json;
using log4net;
using Jwsem.sogouapi;
using Pro.BidSogou.Common;
using Pro.BidSogou.Model.BidData.ColumnName;
using Pro.BidSogou.Enum;
using Pro.BidSogou.Model.BidTaskRecord;
using Pro.Bidding.Model.Algorithm;
using Pro.Common;

//****************************************************************************************************
//                       此代码是根据数据表自动生成的
//****************************************************************************************************

namespace Pro.BidSogou.Model.BidData
{
    public class MBidKeyword : MBidKeywordBase, INotifyPropertyChanged
    {
        #region Constructors
        public MBidKeyword()
        {
        }
        #endregion

        /// <summary>
        /// The keyword page's last rank snapshots (查看排名, a round's end): the saved page's path, PC and mobile.
        /// </summary>
        private string _snapshotpath, _mobilesnapshotpath;
        public bool IsSnapShotPath { get; set; }
        public bool IsMobileSnapShotPath { get; set; }
        /// <summary>
        /// These setters mark the flag even for null or an unchanged path, and they raise no
        /// PropertyChanged for either path.
        /// </summary>
        public string SnapShotPath { get { return _snapshotpath; } set { IsSnapShotPath = true; _snapshotpath = value; } }
        public string MobileSnapShotPath { get { return _mobilesnapshotpath; } set { IsMobileSnapShotPath = true; _mobilesnapshotpath = value; } }
        /// <summary>
        /// These bypass IsSnapShotPath and IsMobileSnapShotPath, so a path written here is not
        /// marked as assigned.
        /// </summary>
        public void SetSnapShotPath(string snapshotpath) { _snapshotpath = snapshotpath; }
        public void SetMobileSnapShotPath(string mobilesnapshotpath) { _mobilesnapshotpath = mobilesnapshotpath; }

        /// <summary>
        /// 转换成日志记录器使用的对象
        /// </summary>
        /// <param name="MCurrentRule"></param>
        /// <returns></returns>
        public MBidRKeyword Convert(MBidRuleCurrent MCurrentRule)
        {
            // MCurrentRule is dereferenced for every price field, so it must not be null.
            MBidRKeyword algoKeyword = new MBidRKeyword();
            algoKeyword.UID = MyTools.NewGuid();

            algoKeyword.KeywordID = this.KeywordID;
            algoKeyword.AccountID = this.AccountID;
            algoKeyword.PlanID = this.PlanID;
            algoKeyword.GroupID = this.GroupID;
            algoKeyword.Keyword = this.Keyword;

            algoKeyword.KRepeatTag = this.KRepeatTag;
            algoKeyword.Pause = this.Pause;
            algoKeyword.OnlineStatus = this.OnlineStatus;
            algoKeyword.MobileQuality = this.MobileQuality;
            algoKeyword.PCQuality = this.PCQuality;
            algoKeyword.MatchType = this.MatchType;
            algoKeyword.InitPCPrice = this.InitPCPrice;
            // Each price field starts from the keyword's value and is replaced by the rule's value
            // only when its flag is true. For example, keyword InitPCPrice 1.5 with rule
            // IsInitPCPrice true and InitPCPrice 2.0 gives 2.0; with the flag false it stays 1.5.
            if(MCurrentRule.IsInitPCPrice == true)
                algoKeyword.InitPCPrice = MCurrentRule.InitPCPrice;

            algoKeyword.PCPrice = this.PCPrice;
            if (MCurrentRule.IsPCPrice == true)
                algoKeyword.PCPrice = MCurrentRule.PCPrice;
            algoKeyword.InitMobilePrice = this.InitMobilePrice;
            if (MCurrentRule.IsInitMobilePrice == true)
                algoKeyword.InitMobilePrice = MCurrentRule.InitMobilePrice;
            algoKeyword.MobilePrice = this.MobilePrice;
            if (MCurrentRule.IsMobilePrice == true)
                algoKeyword.MobilePrice = MCurrentRule.MobilePrice;
            algoKeyword.PriceChange = this.PriceChange;
            if (MCurrentRule.IsPriceChange == true)
                algoKeyword.PriceChange = MCurrentRule.PriceChange;
            algoKeyword.PriceRatioType = this.PriceRatioType;
            if (MCurrentRule.IsPriceRatioType == true)
                algoKeyword.PriceRatioType = (SogouEnum.PriceRatioType)MCurrentRule.PriceRatioType;
            algoKeyword.PriceRatio = this.PriceRatio;
            if (MCurrentRule.IsPriceRatio == true)
                algoKeyword.PriceRatio = MCurrentRule.PriceRatio;

            algoKeyword.RCost = this.RCost;
            algoKeyword.RCpc = this.RCpc;
            algoKeyword.RClick = this.RClick;
            algoKeyword.RImpression = this.RImpression;
            algoKeyword.RCtr = this.RCtr;

            algoKeyword.AccountName = this.AccountName;
            algoKeyword.PlanName = this.PlanName;
            algoKeyword.GroupName = this.GroupName;
            algoKeyword.Visiturl = this.Visiturl;
            algoKeyword.Pinyin = this.Pinyin;

            // Each timestamp reads DateTime.Now separately, so the two can differ by a tick.
            algoKeyword.CreateTime = DateTime.Now;
            algoKeyword.UpdateTime = DateTime.Now;
            return algoKeyword;
        }
    }
}
