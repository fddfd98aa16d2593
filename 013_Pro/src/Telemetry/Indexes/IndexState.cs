namespace Telemetry.Indexes
{
    /// <summary>
    /// Nine independent counters; -1 marks a field not yet assigned.
    /// </summary>
    internal class IndexState
    {
        /// <summary>
        /// Volatile makes each read and write visible across threads, but a read-then-write is
        /// still not atomic; use Interlocked for increments or compare-and-swap.
        /// </summary>
        internal volatile int FirstIndex = -1;
        internal volatile int SecondIndex = -1;
        internal volatile int ThirdIndex = -1;
        internal volatile int FourthIndex = -1;
        internal volatile int FifthIndex = -1;
        internal volatile int SixthIndex = -1;
        internal volatile int SeventhIndex = -1;
        internal volatile int EighthIndex = -1;
        internal volatile int NinthIndex = -1;
    }
}
