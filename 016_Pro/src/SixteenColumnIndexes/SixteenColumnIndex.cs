/*
 * Sixteen volatile int slots named only by position, the same shape as PlanIndex. Volatile keeps
 * each field's reads and writes from being cached or reordered, and a struct copy copies all
 * sixteen values.
 */
namespace SixteenColumnIndexes
{
    internal struct SixteenColumnIndex
    {
        public volatile int Column1;
        public volatile int Column2;
        public volatile int Column3;
        public volatile int Column4;
        public volatile int Column5;
        public volatile int Column6;
        public volatile int Column7;
        public volatile int Column8;
        public volatile int Column9;
        public volatile int Column10;
        public volatile int Column11;
        public volatile int Column12;
        public volatile int Column13;
        public volatile int Column14;
        public volatile int Column15;
        public volatile int Column16;
    }
}
