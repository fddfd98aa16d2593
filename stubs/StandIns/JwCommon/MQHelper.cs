// Stand-in for the maker's common library (Jw.Common): the message-queue long-poll helper. The maker's queue server
// is not here, so no message ever arrives (as the MQSDK stand-in: nothing is pushed); the helper keeps the addresses
// it was told to poll, replacing the previous account's.
namespace Jw.Common
{
    public static class MQHelper
    {
        private static readonly object sync = new object();
        private static string[] addresses = new string[0];

        /// <summary>Records the account's keyword-task and account-task queue addresses (empty ones are skipped); nothing is polled here.</summary>
        public static void StartLongPullConnect(string keywordTaskUrl, string accountTaskUrl)
        {
            lock (sync)
            {
                addresses = System.Array.FindAll(new[] { keywordTaskUrl, accountTaskUrl }, a => !string.IsNullOrWhiteSpace(a));
            }
        }
    }
}
