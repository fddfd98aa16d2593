/*
 * Holds one ad entry as five strings (link, title, cite, description and receipt) plus an integer
 * position. Each property passes values straight to and from its private field.
 */
namespace Pro.BidSogou.Platform
{
    public class SEOAd_BK
    {
        private string adhref;

        private string adtitle;

        private string adcite;

        private string addescription;

        private int position;

        private string receipt;

        public string Adhref
        {
            get => adhref; set => adhref = value;
        }

        public string Adtitle
        {
            get => adtitle; set => adtitle = value;
        }

        public string Adcite
        {
            get => adcite; set => adcite = value;
        }

        public string Addescription
        {
            get => addescription; set => addescription = value;
        }

        public int Position
        {
            get => position; set => position = value;
        }

        /// <summary>
        /// Kept as text here, while SearchResultBean stores its receipt number as a long, so moving
        /// a value between the two needs a conversion.
        /// </summary>
        public string Receipt
        {
            get => receipt; set => receipt = value;
        }

        /// <summary>
        /// Starts every string as empty and Position at 0, so readers get empty text rather than
        /// null until a value is set; setters still accept null afterwards.
        /// </summary>
        public SEOAd_BK()
        {
            Adhref = string.Empty;
            Adtitle = string.Empty;
            Adcite = string.Empty;
            Addescription = string.Empty;

            Position = 0;
            Receipt = string.Empty;
        }

    }
}
