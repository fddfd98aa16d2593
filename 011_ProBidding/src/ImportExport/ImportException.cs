using System;

namespace Pro.Bidding.ImportExport
{
    /// <summary>
    /// An import or export of bid rules / price backups stopped with a message for the user
    /// (unreadable file, wrong columns); the keyword screens catch it and show Message.
    /// </summary>
    public class ImportException : Exception
    {
        public ImportException()
        {
        }

        public ImportException(string message) : base(message)
        {
        }

        public ImportException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
