/*
 * Plain data holder that pairs title, content and hyperlink strings with a WPF bitmap image.
 */
using System.Windows.Media.Imaging;

namespace Pro.BidQH360.BidManager.Model
{
    public class NewbieGuideContent
    {
        public string title { get; set; }
        public string content { get; set; }
        public string hyperlink { get; set; }
        public BitmapImage ImgSource { get; set; }
    }
}
