/*
 * Carries one settable string tag, which is null until assigned.
 */
namespace App.TagModels
{
    class TaggedItem
    {
        public string Tag { get; set; }
    }
}
