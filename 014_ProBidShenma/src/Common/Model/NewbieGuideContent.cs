/*
 * Plain data holder with a title, text content, a link and a bitmap image, all settable, plus a
 * parameterless constructor.
 */
using Pro.Bidding.Enum;

namespace Pro.BidShenma.Common.Model
{
    public class NewbieGuideContent
    {
        public string title { get; set; }
        public string content { get; set; }
        public string hyperlink { get; set; }
        public System.Windows.Media.Imaging.BitmapImage ImgSource { get; set; }
        public NewbieGuideContent() { }
    }
} 
