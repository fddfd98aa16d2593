/*
 * Data model for a parsed search results page. Paid ads are grouped by placement (top, bottom,
 * right and inline) as SEMAd lists, and organic results are held as SEOAd lists. Every list starts
 * null until it is assigned. Each string field on an ad starts as an empty string, so readers must
 * null-check the lists but not the ad text.
 */
using System.Collections.Generic;

namespace Pro.PromotePlatformSogou
{
    public class SearchResultHtmlBean
    {

        /// <summary>
        /// The constructor creates none of the lists, so each one stays null until its setter
        /// assigns it.
        /// </summary>
        public SearchResultHtmlBean()
        {
        }

        List<SEMAd> _TopAds;
        public List<SEMAd> TopAds
        {
            get { return _TopAds; }
            set { _TopAds = value; }
        }

        List<SEMAd> _BottomAds;

        public List<SEMAd> BottomAds
        {
            get { return _BottomAds; }
            set { _BottomAds = value; }
        }

        List<SEMAd> _RightAds;

        public List<SEMAd> RightAds
        {
            get { return _RightAds; }
            set { _RightAds = value; }
        }


        List<SEMAd> _InlineAds;
        public List<SEMAd> InlineAds
        {
            get { return _InlineAds; }
            set { _InlineAds = value; }
        }

        List<SEOAd> _SearchContent;
        public List<SEOAd> SearchContent
        {
            get { return _SearchContent; }
            set { _SearchContent = value; }
        }

    }

    /// <summary>
    /// One paid ad with its link, title, display cite, description and Position. The string fields
    /// default to empty rather than null.
    /// </summary>
    public class SEMAd
    {
        public enum SEMAdType
        {
            /// <summary>
            /// 文本广告
            /// </summary>
            TEXT,
            /// <summary>
            /// 视频广告
            /// </summary>
            VIDEO,
            /// <summary>
            /// 图片广告
            /// </summary>
            PICTURE
        }

        private string _adhref = string.Empty;
        public string Adhref
        {
            get { return _adhref; }
            set { _adhref = value; }
        }

        private string _adtitle = string.Empty;
        public string Adtitle
        {
            get { return _adtitle; }
            set { _adtitle = value; }
        }

        private string _adcite = string.Empty;
        public string Adcite
        {
            get { return _adcite; }
            set { _adcite = value; }
        }

        private string _addescription = string.Empty;
        public string Addescription
        {
            get { return _addescription; }
            set { _addescription = value; }
        }

        /// <summary>
        /// Position is 0 when it is never set.
        /// </summary>
        private int _position;

        public int Position
        {
            get { return _position; }
            set { _position = value; }
        }

    }

    /// <summary>
    /// One organic result. It has the same fields as SEMAd plus Receipt, but it does not inherit
    /// from SEMAd, so code that handles both kinds of result must treat them separately.
    /// </summary>
    public class SEOAd
    {

        private string _adhref = string.Empty;
        public string Adhref
        {
            get { return _adhref; }
            set { _adhref = value; }
        }

        private string _adtitle = string.Empty;
        public string Adtitle
        {
            get { return _adtitle; }
            set { _adtitle = value; }
        }

        private string _adcite = string.Empty;
        public string Adcite
        {
            get { return _adcite; }
            set { _adcite = value; }
        }

        private string _addescription = string.Empty;
        public string Addescription
        {
            get { return _addescription; }
            set { _addescription = value; }
        }

        private int _position;
        public int Position
        {
            get { return _position; }
            set { _position = value; }
        }

        /// <summary>
        /// Receipt also starts as an empty string instead of null.
        /// </summary>
        private string _receipt = string.Empty;

        public string Receipt
        {
            get { return _receipt; }
            set { _receipt = value; }
        }

    }
}
