/*
 * Marks an object as an account or a plan; Account is 0 and Plan is 1.
 */
namespace BidTargets
{
    internal enum ObjectKind
    {
        Account,

        Plan
    }
}
