/*
 * Holds the inputs for one plan-wide bid adjustment: a ratio type, an active flag, account and
 * ratio ids, a percent and a factor, each behind paired get and set methods, plus PlanID as a
 * plain property. SyncTaskRunner receives it as a task parameter and reads only PlanID, the ratio
 * type and the factor.
 */
using Pro.BidShenma.BidManager.Enum;
using ShenmaEnum = Pro.Model.Enum.ShenmaEnum;

namespace PriceRatios
{
    internal class PriceRatioSettings
    {
        private ShenmaEnum.PriceRatioType _priceRatioType;
        private bool _isActive;
        private long _accountId;
        private long _ratioId;
        private double _ratioPercent;
        private double _ratioFactor;

        internal ShenmaEnum.PriceRatioType GetPriceRatioType() => _priceRatioType;

        internal void SetPriceRatioType(ShenmaEnum.PriceRatioType value) => _priceRatioType = value;

        internal bool IsActive() => _isActive;

        internal void SetActive(bool value) => _isActive = value;

        internal long GetAccountId() => _accountId;

        internal void SetAccountId(long value) => _accountId = value;

        /// <summary>
        /// The only auto-property here; UpdatePrice filters keywords by this plan id.
        /// </summary>
        internal long PlanID { get; set; }

        internal long GetRatioId() => _ratioId;

        internal void SetRatioId(long value) => _ratioId = value;

        internal double GetRatioPercent() => _ratioPercent;

        internal void SetRatioPercent(double value) => _ratioPercent = value;

        internal double GetRatioFactor() => _ratioFactor;

        internal void SetRatioFactor(double value) => _ratioFactor = value;
    }
}
