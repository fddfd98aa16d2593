namespace Pro.Error.ShenmaError
{
    /// <summary>
    /// The Shenma platform's error messages by code (table ResShenma), also those of the local
    /// checks of Shenma items (their LocalState).
    /// </summary>
    public static class ShenmaHeaderError
    {
        static readonly ErrorTable table = new ErrorTable("ResShenma");

        public static string GetErrorMessage(string code)
        {
            return table.GetString("_" + code);
        }

        public static bool ExistErrorCode(string code)
        {
            return GetErrorMessage(code) != null;
        }

        /// <summary>
        /// As for a plain code; args, when given, fill the message's {0}, {1} ... places.
        /// </summary>
        public static ValidResult GetValidationResult(long code, string[] args)
        {
            ValidResult result = table.GetValidationResult(code);
            if (args != null && result.Message != null)
                result.Message = string.Format(result.Message, args);
            return result;
        }
    }
}
