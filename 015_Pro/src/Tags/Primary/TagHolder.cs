/*
 * Holds a single settable string tag with no other behavior.
 */
namespace Tags.Primary
{
    class TagHolder
    {
        public string Tag { get; set; }
    }
}
