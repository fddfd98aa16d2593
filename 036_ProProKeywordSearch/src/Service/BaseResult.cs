/*
 * Defines PV levels stored as long, and reason categories whose non-zero values are distinct
 * powers of two.
 */
namespace Pro.ProKeywordSearch.Service
{
    public enum PV:long
    {
        PVLOW=1,
        PVMID=2,
        PVHIGH=3
    }

    public enum eSogouReason
    {
        其他 = 0,
        核心商业词 = 1,
        同行热购词 = 2,
        低价潜力词 = 4,
        业务长尾词 = 8,
        全部 = 16
    }
}
