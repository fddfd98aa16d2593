/*
 * Defines two contact kinds with fixed integer values starting at one.
 */
namespace App.Contacts
{
    internal enum ContactKind
    {
        /// <summary>
        /// Numbering from 1 leaves the default value 0 unnamed.
        /// </summary>
        Conv = 1,
        Customer = 2
    }
}
