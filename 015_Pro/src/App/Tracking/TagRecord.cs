/*
 * Declares a data class that carries only a settable string Tag.
 */
namespace App.Tracking
{
    class TagRecord
    {
        public string Tag { get; set; }
    }
}
