using Pro.Bidding.Model.Parameter;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.Bidding.Interface
{
    /// <summary>
    /// What a bid run asks of an ad platform: checks of the account, plan, group and keyword,
    /// the ad's position on the result page, and the price change itself. Each platform's bid
    /// instance (PC, mobile) implements it.
    /// </summary>
    public interface IBidInterface
    {
        ECompleteStatus GetVerifyAccount(ParaAccount paraAccount);

        ECompleteStatus GetVerifyCampaign(ParaPlan paraPlan);

        ECompleteStatus GetVerifyAdGroup(ParaGroup paraGroup);

        ECompleteStatus GetIdeaUrls(ParaIdea paraIdea);

        ECompleteStatus GetVerifyKeyword(ParaKeyword paraKeywrod);

        bool VerifyKeywordExist(long accountid, long keywordid);

        ECompleteStatus GetAdPostionWebManager(ParaWebAdPostion paraWebAdPostion);

        ECompleteStatus GetAdPostionSearchEngine(ParaSearchAdPostion paraSearchAdPostion);

        ECompleteStatus UpdateKeywodPrice(ParaUpdateKPrice paraUpdateKPrice);
    }
}
