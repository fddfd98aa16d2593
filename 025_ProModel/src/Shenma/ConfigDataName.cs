namespace Pro.Model.Shenma
{
    /// <summary>
    /// The property names the Shenma view models announce in PropertyChanged.
    /// </summary>
    public static class ConfigDataName
    {
        public const string Click = "Click";
        public const string Cost = "Cost";
        public const string Cpc = "Cpc";
        public const string Ctr = "Ctr";
        public const string ErrorImage = "ErrorImage";
        public const string GroupName = "GroupName";
        public const string GroupPause = "GroupPause";
        public const string ImgLinkLogoUrl = "ImgLinkLogoUrl";
        public const string Impression = "Impression";
        public const string OnlineStatus = "OnlineStatus";
        public const string Pause = "Pause";
        public const string PlanName = "PlanName";
        public const string PlanPause = "PlanPause";
        public const string ProSelected = "ProSelected";
        public const string TagImage = "TagImage";
        public const string UpdateTime = "UpdateTime";
    }
}
