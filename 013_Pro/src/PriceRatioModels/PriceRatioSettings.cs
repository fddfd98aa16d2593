/*
 * Holds, in get/set pairs, the inputs for a price ratio change: the ratio type, the account,
 * campaign and group ids, an enabled flag, and mobile and desktop rates. The campaign updater
 * reads the account id, the campaign and group ids, the mobile rate and the ratio type.
 */
using Pro.BidQH360.Enum;

namespace PriceRatioModels
{
	internal class PriceRatioSettings
	{
		/// <summary>
		/// Passed unchanged to the local store alongside the rate.
		/// </summary>
		private QH360Enum.PriceRatioType _ratioType;

		private bool _isRateEnabled;

		private long _accountId;

		private long _campaignId;

		/// <summary>
		/// UpdateSingleCampaign treats zero in both this and the campaign id as nothing to update.
		/// The group id is never sent to the platform.
		/// </summary>
		private long _groupId;

		private double _mobilePriceRate;

		private double _desktopPriceRate;

		internal QH360Enum.PriceRatioType GetRatioType() => _ratioType;

		internal void SetRatioType(QH360Enum.PriceRatioType value) => _ratioType = value;

		internal bool GetIsRateEnabled() => _isRateEnabled;

		internal void SetIsRateEnabled(bool value) => _isRateEnabled = value;

		internal long GetAccountId() => _accountId;

		internal void SetAccountId(long value) => _accountId = value;

		internal long GetCampaignId() => _campaignId;

		internal void SetCampaignId(long value) => _campaignId = value;

		internal long GetGroupId() => _groupId;

		internal void SetGroupId(long value) => _groupId = value;

		/// <summary>
		/// A percent (120 for 1.2 times the PC price); the platform and the local store take it divided by 100.
		/// </summary>
		internal double GetMobilePriceRate() => _mobilePriceRate;

		internal void SetMobilePriceRate(double value) => _mobilePriceRate = value;

		internal double GetDesktopPriceRate() => _desktopPriceRate;

		internal void SetDesktopPriceRate(double value) => _desktopPriceRate = value;
	}
}
