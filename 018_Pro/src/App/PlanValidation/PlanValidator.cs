/*
 * Validates a plan's period, returning error code 30604 when StartDate is later than EndDate and
 * the plain result otherwise.
 */
using System;
using Pro.Model.QH360;
using Pro.Error;
using QH360Error = Pro.Error.QH360Error;
using Pro.Common;
namespace App.PlanValidation
{
    internal class PlanValidator
    {
        static ValidHelper vHelper = new ValidHelper();
        #region 计划新建编辑界面
        public static ValidResult ValidatePeriod(MPlan e)
        {
            DateTime sDate = e.StartDate;
            DateTime eDate = e.EndDate;

            #region 结束时间小于开始时间
            // Equal start and end pass; only a strictly later start fails, e.g. start 10:00, end
            // 09:00.
            if (DateTime.Compare(sDate, eDate) > 0)
            {
                return QH360Error.QH360HeaderError.GetValidationResult(30604L);
            }
            #endregion

            return QH360Error.QH360HeaderError.GetValidationResult();
        }
        #endregion
    }
}
