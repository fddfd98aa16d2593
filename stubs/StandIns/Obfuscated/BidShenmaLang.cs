// Stand-in for the obfuscator's string table: hands back each entry's name as text; no entry is decoded.
namespace Pro.BidShenma.Client.Common
{
    /// <summary>
    /// The texts of the Shenma bid client's keyword page (paths, addresses, messages, titles), one property per entry.
    /// </summary>
    public static class BidShenmaLang
    {
        public static string ex_DRc3Rnki => "ex_DRc3Rnki";
        public static string ex_OpenBidFile => "ex_OpenBidFile";
        public static string ex_OpenHelp => "ex_OpenHelp";
        public static string ex_RankTask => "ex_RankTask";
        public static string ex_XRRpzQPl => "ex_XRRpzQPl";
        public static string msg_DPxJQxc8 => "msg_DPxJQxc8";
        public static string msg_XUVrll3q => "msg_XUVrll3q";
        public static string path_BidFile => "path_BidFile";
        public static string title_1jIhIlQx => "title_1jIhIlQx";
        public static string title_5qqzOuCv => "title_5qqzOuCv";
        public static string title_8Uek4zfr => "title_8Uek4zfr";
        public static string title_KSNrtqmh => "title_KSNrtqmh";
        public static string title_MCl5e9XHW => "title_MCl5e9XHW";
        public static string title_MVMel9cL => "title_MVMel9cL";
        public static string title_de2wpxxL => "title_de2wpxxL";
        public static string title_xvMXjxma => "title_xvMXjxma";
        public static string track_Help => "track_Help";
        public static string track_RankMobile => "track_RankMobile";
        public static string url_Help => "url_Help";
    }
}
