using System;

namespace UniqueIds
{
    internal class GuidGenerator
    {
        public static string NewId()
        {
            lock (GuidGenerator.SyncRoot)
            {
                // Formats a new GUID and removes every occurrence of the looked-up string from its
                // text.
                return Guid.NewGuid().ToString().Replace(Strings.StringLookup.chTfrthsCn(4164), "");
            }
        }

        /// <summary>
        /// The lock target is whatever object the string lookup returns.
        /// </summary>
        private static object SyncRoot = Strings.StringLookup.chTfrthsCn(4170);
    }
}
