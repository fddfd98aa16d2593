namespace Pro.Model.Shenma
{
    /// <summary>
    /// One run of hours of a plan's schedule, as the platform writes it: the day of the week
    /// (1 = Monday) and the hours from startHour up to, not including, endHour.
    /// </summary>
    public class PlanSchedule
    {
        public int weekDay { get; set; }
        public int startHour { get; set; }
        public int endHour { get; set; }
    }
}
