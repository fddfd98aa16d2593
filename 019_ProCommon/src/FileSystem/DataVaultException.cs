/*
 * Wraps an ErrorCode in an exception, exposed through Error; the base message stays at its
 * default.
 */
namespace Pro.Common.FileSystem
{
    public class DataVaultException : Exception
    {
        public ErrorCode Error { get; }

        public DataVaultException(ErrorCode error)
        {
            Error = error;
        }
    }
}
