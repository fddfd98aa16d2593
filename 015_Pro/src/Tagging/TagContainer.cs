/*
 * Carries a single settable string value named Tag.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace Tagging
{
    class TagContainer
    {
        /// <summary>
        /// Null until set; any string, including empty, is accepted.
        /// </summary>
        public string Tag { get; set; }
    }
}
