/*
 * Holds connection settings as a mutable bag of two public bool fields and four properties that
 * only read and write private backing fields, with no checks. The constructor sets every flag to
 * false and both strings to empty, so a new instance has non-null Host and UserName until a caller
 * assigns null.
 */
namespace App.Configuration
{
    internal class ConnectionOptions
    {
        public bool TraceEnabled
        {
            get
            {
                return traceEnabled;
            }
            set
            {
                traceEnabled = value;
            }
        }

        public bool CacheEnabled
        {
            get
            {
                return cacheEnabled;
            }
            set
            {
                cacheEnabled = value;
            }
        }

        public string Host
        {
            get
            {
                return host;
            }
            set
            {
                host = value;
            }
        }

        public string UserName
        {
            get
            {
                return userName;
            }
            set
            {
                userName = value;
            }
        }

        public ConnectionOptions()
        {
            Verbose = false;
            RetryOnFailure = false;
            traceEnabled = false;
            cacheEnabled = false;
            host = string.Empty;
            userName = string.Empty;
        }

        /// <summary>
        /// These are plain public fields rather than properties; the constructor's false
        /// assignments repeat the default a bool field already has.
        /// </summary>
        public bool Verbose;

        public bool RetryOnFailure;

        private bool traceEnabled;

        private bool cacheEnabled;

        private string host;

        private string userName;
    }
}
