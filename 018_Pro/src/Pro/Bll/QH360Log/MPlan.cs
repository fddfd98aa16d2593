/*
 * Validates a campaign plan's dates and fails it when StartDate falls after EndDate.
 */
using System;
using Pro.Common;
using Pro.Log;
using Pro.Model;
using Pro.Exceptions;
using Pro.Error;

namespace Pro.Bll.QH360Log
{
    internal class MPlan
    {
        #region BLL 简化方法

        private static ValidHelper validHelper = new ValidHelper();
        public static ValidResult ValidCampaignDate(Pro.Model.QH360.MPlan campaign)
        {
            // Compare is positive only when StartDate is strictly later, so a campaign starting
            // and ending on the same day still passes.
            if (DateTime.Compare(campaign.StartDate, campaign.EndDate) > 0)
            {
                return Pro.Error.QH360Error.QH360HeaderError.GetValidationResult(30604L);
            }
            return Pro.Error.QH360Error.QH360HeaderError.GetValidationResult();
        }
        #endregion //BLL 简化方法
    }
}
