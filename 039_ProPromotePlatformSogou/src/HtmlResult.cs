/*
 * Holds one response's HTML together with the logon state it reflects.
 */
namespace Pro.PromotePlatformSogou
{
    public class HtmlResult
    {
        public LogonState State { get; set; }

        public string Html { get; set; }
    }
}
