// Stand-in for the 360 bid client's resource tables (texts and resource keys of its windows), which the repo does not hold: hands back each entry's name as text; no entry is decoded.
namespace Pro.BidQH360.Client
{
    /// <summary>
    /// The resource keys and texts of the 360 client's newbie guide and trial-application views, one constant per entry.
    /// </summary>
    public static class ResourceKey
    {
        public const string NewbieGuide_Button_Close_Click_Error = "NewbieGuide_Button_Close_Click_Error";
        public const string NewbieGuide_Button_NextStep_Click_Error = "NewbieGuide_Button_NextStep_Click_Error";
        public const string NewbieGuide_Button_PreStep_Click_Error = "NewbieGuide_Button_PreStep_Click_Error";
        public const string NewbieGuide_Button_Step_Click_Error = "NewbieGuide_Button_Step_Click_Error";
        public const string NewbieGuide_Complete = "NewbieGuide_Complete";
        public const string NewbieGuide_ContentTitle_1 = "NewbieGuide_ContentTitle_1";
        public const string NewbieGuide_ContentTitle_2 = "NewbieGuide_ContentTitle_2";
        public const string NewbieGuide_ContentTitle_3 = "NewbieGuide_ContentTitle_3";
        public const string NewbieGuide_ContentTitle_4 = "NewbieGuide_ContentTitle_4";
        public const string NewbieGuide_Content_1 = "NewbieGuide_Content_1";
        public const string NewbieGuide_Content_2 = "NewbieGuide_Content_2";
        public const string NewbieGuide_Content_3 = "NewbieGuide_Content_3";
        public const string NewbieGuide_Content_4 = "NewbieGuide_Content_4";
        public const string NewbieGuide_DrawSteps_Error = "NewbieGuide_DrawSteps_Error";
        public const string NewbieGuide_Hyperlink_Details = "NewbieGuide_Hyperlink_Details";
        public const string NewbieGuide_NewbieGuide_Loaded_Error = "NewbieGuide_NewbieGuide_Loaded_Error";
        public const string NewbieGuide_NextStep = "NewbieGuide_NextStep";
        public const string png_ApplyForATrial_baidu1 = "png_ApplyForATrial_baidu1";
        public const string png_ApplyForATrial_baidu2 = "png_ApplyForATrial_baidu2";
        public const string png_ApplyForATrial_dianjing1 = "png_ApplyForATrial_dianjing1";
        public const string png_ApplyForATrial_dianjing2 = "png_ApplyForATrial_dianjing2";
        public const string png_ApplyForATrial_shenma1 = "png_ApplyForATrial_shenma1";
        public const string png_ApplyForATrial_shenma2 = "png_ApplyForATrial_shenma2";
        public const string png_ApplyForATrial_sougou1 = "png_ApplyForATrial_sougou1";
        public const string png_ApplyForATrial_sougou2 = "png_ApplyForATrial_sougou2";
        public const string string_ApplyForATrial_baidu = "string_ApplyForATrial_baidu";
        public const string string_ApplyForATrial_dianjing = "string_ApplyForATrial_dianjing";
        public const string string_ApplyForATrial_shenma = "string_ApplyForATrial_shenma";
        public const string string_ApplyForATrial_sougou = "string_ApplyForATrial_sougou";
    }

    /// <summary>
    /// The texts and resource keys of the 360 client's identity switch (ChangeIdentity), one property per entry.
    /// </summary>
    public static class Res
    {
        public static string AgChangeUserInfoFailTryAgainXaml => "AgChangeUserInfoFailTryAgainXaml";
        public static string Agency => "Agency";
        public static string ChangeUserInfoFailCancelSended => "ChangeUserInfoFailCancelSended";
        public static string Enterprise => "Enterprise";
        public static string EnterpriseStr => "EnterpriseStr";
        public static string Expert => "Expert";
        public static string O => "O";
        public static string PreferWarning => "PreferWarning";
        public static string V2DXfXKDjNotificationXaml => "V2DXfXKDjNotificationXaml";
    }
}
