namespace Pro.Model.Common
{
    /// <summary>
    /// How many plans, groups, ideas and keywords an account holds locally, now and (the *Start
    /// ones) when the current download began.
    /// </summary>
    public class MAccountInfo
    {
        public int PlanCount { get; set; }
        public int GroupCount { get; set; }
        public int IdeaCount { get; set; }
        public int KeywordCount { get; set; }
        public int PlanCountStart { get; set; }
        public int GruopCountStart { get; set; }
        public int IdeaCountStart { get; set; }
        public int KeywordCountStart { get; set; }
    }
}
