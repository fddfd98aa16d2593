namespace Pro.ServicesAPI.Model.Data
{
    /// <summary>
    /// A product the user may use, and the contract that grants it.
    /// </summary>
    public class ProductViewModel
    {
        public ProductType ProductType { get; set; }

        public int ContractId { get; set; }
    }

    /// <summary>
    /// The products of the maker a launcher signs in for.
    /// </summary>
    public enum ProductType
    {
        BidBaidu = 0,
        BidBing = 1,
        PPC = 2,
        BaiduBidPractice = 3
    }
}
