using System.Text.RegularExpressions;

namespace Pro.ServicesAPI.Common
{
    /// <summary>
    /// Checks of the sign-in name, which is a mail address or a mobile number.
    /// </summary>
    public static class MyValidation
    {
        private static readonly Regex Mail = new Regex(@"^[\w.+-]+@[\w-]+(\.[\w-]+)+$");
        private static readonly Regex Mobile = new Regex(@"^1\d{10}$");

        public static bool IsEMail(string text)
        {
            return !string.IsNullOrEmpty(text) && Mail.IsMatch(text);
        }

        /// <summary>
        /// An 11-digit mainland mobile number (starting with 1).
        /// </summary>
        public static bool IsMobileNumber(string text)
        {
            return !string.IsNullOrEmpty(text) && Mobile.IsMatch(text);
        }
    }
}
