using Xunit;

namespace Pro.Tests.QH360
{
    /// <summary>
    /// The 360 tests share the 360 platform stand-in, the client's account list and the maker's signed-in user (which the
    /// Shenma account tests sign in too): they run alone, after the parallel collections.
    /// </summary>
    [CollectionDefinition("QH360", DisableParallelization = true)]
    public class QH360Collection
    {
    }
}
