/*
 * Holds a single mutable string Tag for use within its assembly.
 */
using System.Runtime.CompilerServices;

namespace Tagging
{
    internal class TagHolder
    {
        public string Tag { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
    }
}
