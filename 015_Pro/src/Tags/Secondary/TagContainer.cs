/*
 * Holds one settable string tag and has no other members.
 */
namespace Tags.Secondary
{
    class TagContainer
    {
        public string Tag { get; set; }
    }
}
