/*
 * Holds one ad record: four text fields, a description, an integer position and an SEMAdType kind.
 * Each property reads and writes its own private field with no checks, so null text or any
 * position value is stored as given.
 */
using Pro.BidSogou.BidManager.Enum;

namespace Pro.BidSogou.Platform
{
    public class SEMAd
    {
        private string adhref;

        private string headLine;

        private string displayUrl;

        private string chinaDisplayUrl;

        private string description;

        private int position;

        private SEMAdType adType;

        public string Adhref
        {
            get => adhref; set => adhref = value;
        }

        public string HeadLine
        {
            get => headLine; set => headLine = value;
        }

        public string DisplayUrl
        {
            get => displayUrl; set => displayUrl = value;
        }

        public string ChinaDisplayUrl
        {
            get => chinaDisplayUrl; set => chinaDisplayUrl = value;
        }

        public SEMAdType AdType
        {
            get => adType; set => adType = value;
        }

        public string Description
        {
            get => description; set => description = value;
        }

        /// <summary>
        /// No range is enforced here; the constructor starts it at 0 and any integer, including
        /// negatives, can be set.
        /// </summary>
        public int Position
        {
            get => position; set => position = value;
        }

        /// <summary>
        /// Sets every text property to empty and Position to 0, so a fresh record holds no null
        /// strings. AdType is not assigned and keeps default(SEMAdType).
        /// </summary>
        public SEMAd()
        {
            Adhref = string.Empty;
            HeadLine = string.Empty;
            DisplayUrl = string.Empty;
            ChinaDisplayUrl = string.Empty;
            Description = string.Empty;
            Position = 0;
        }
    }
}
