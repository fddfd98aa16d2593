/*
 * Declares a data class holding a single settable string Tag.
 */
namespace App.Tagging
{
    class TaggedItem
    {
        public string Tag { get; set; }
    }
}
