/*
 * Validates a plan's start time: a start earlier than now yields error code 30604, but an
 * unchanged start date skips that check.
 */
using System;
using Pro.Error;
using Pro.Common;
namespace App.PlanRules
{
      
    /// <summary>
    /// QH360账户综合业务类
    /// </summary>
    internal class PlanStartValidator
    {
        #region static申明
        static ValidHelper Vhelper = new ValidHelper();
        #endregion
        #region 计划新建编辑界面
        public static ValidResult ValidateStart(Pro.Model.QH360.MPlan e)
        {
            // Same day as StartDateBackup and not an UpdatePlan: return the plain result, skipping
            // the past-start check.
            if (DateTime.Equals(e.StartDate.Date, e.StartDateBackup.Date) && e.Tag != Pro.Model.Enum.QH360Enum.OnlineType.UpdatePlan) {
                return Pro.Error.QH360Error.QH360HeaderError.GetValidationResult();
            }

            // Round-tripping Now through the string drops fractions of a second.
            if (DateTime.Compare(DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")), e.StartDate) > 0) {
                return Pro.Error.QH360Error.QH360HeaderError.GetValidationResult(30604L);
            }
            return Pro.Error.QH360Error.QH360HeaderError.GetValidationResult();
        }
        #endregion    
    }
}
