/*
 * Numbers four daily report keys from 0: type, date, plan and device.
 */
namespace Pro.Model.ShenmaReport
{
    public enum EReportDay
    {
        RType = 0,
        RDateTime,
        PlanID,
        DeviceType
    }
}
