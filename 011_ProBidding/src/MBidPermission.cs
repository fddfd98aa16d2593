/*
 * Holds bid permission settings as settable properties; the constructor presets IsApi to true and
 * MaxNumber, TopspeedMaxNumber and SetNumber to 5, 10 and 80.
 */
namespace Pro.Bidding
{
    public class MBidPermission
    {
        public MBidPermission()
        {
            IsApi = true;
            MaxNumber = 5;
            TopspeedMaxNumber = 10;
            SetNumber = 80;
        }

        /// <summary>
        /// 允许交易
        /// </summary>
        public bool IsApi { get; set; }

        public int MaxNumber { get; set; }

        public int TopspeedMaxNumber { get; set; }

        public int SetNumber { get; set; }
    }
}
