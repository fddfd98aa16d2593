/*
 * Produces a KRResultBase from seed words and a filter, with an IZipContent supplied through a
 * write-only property.
 */
namespace Pro.ProKeywordSearch.Service
{
    public interface IFileKRService
    {
        IZipContent ZippedContent{set;}
        KRResultBase FileSeedWord(string[] seedwords, IKRFilter filter);
    }
}
