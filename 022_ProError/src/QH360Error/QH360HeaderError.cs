namespace Pro.Error.QH360Error
{
    /// <summary>
    /// The 360 platform's error messages by code (table ResQH360).
    /// </summary>
    public static class QH360HeaderError
    {
        static readonly ErrorTable table = new ErrorTable("ResQH360");

        public static string GetErrorMessage(string code)
        {
            return table.GetString("_" + code);
        }

        public static ValidResult GetValidationResult(long code)
        {
            return table.GetValidationResult(code);
        }

        public static ValidResult GetValidationResult()
        {
            return GetValidationResult(0);
        }
    }
}
