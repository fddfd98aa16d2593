/*
 * Returns a KRResultBase for one seed word or for several, under a filter, with a
 * UserAccessPackage supplied through a write-only property.
 */
namespace Pro.ProKeywordSearch.Service
{
    public interface IKRService
    {
        UserAccessPackage UserInfo{set;}
        KRResultBase SingleSeedWord(string seedWord, IKRFilter filter);
        KRResultBase MultiSeedWords(string[] seedWords, IKRFilter filter);
    }
}
