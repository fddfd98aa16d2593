/*
 * Minimal source record that carries a single settable string tag.
 */
namespace BidSources
{
    internal class CommandSource
    {
        public string Tag { get; set; }
    }
}
