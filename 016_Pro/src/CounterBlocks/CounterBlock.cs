/*
 * Groups fourteen int counters in a value type; volatile makes each read and write visible across
 * threads, but an increment such as Hits++ is still not atomic.
 */
using System.Windows;

namespace CounterBlocks
{
    struct CounterBlock
    {
        public volatile int Hits;
        public volatile int Misses;
        public volatile int Evictions;
        public volatile int Reads;
        public volatile int Writes;
        public volatile int Inserts;
        public volatile int Deletes;
        public volatile int Updates;
        public volatile int Retries;
        public volatile int Timeouts;
        public volatile int Faults;
        public volatile int Restarts;
        public volatile int Lookups;
        public volatile int Allocations;
    }
}
