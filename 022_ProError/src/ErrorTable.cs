using System.Globalization;
using System.Resources;

namespace Pro.Error
{
    /// <summary>
    /// One platform's table of error messages: the resources Pro.Error.&lt;name&gt;.resources, built
    /// from &lt;name&gt;.resx beside this file, with an entry "_&lt;code&gt;" per error code. A table
    /// that isn't in the program, or lacks a code, gives null.
    /// </summary>
    public class ErrorTable : ResourceManager
    {
        public ErrorTable(string name) : base("Pro.Error." + name, typeof(ErrorTable).Assembly)
        {
        }

        public override string GetString(string name, CultureInfo culture)
        {
            try
            {
                return base.GetString(name, culture);
            }
            catch (MissingManifestResourceException)
            {
                return null;
            }
        }

        /// <summary>
        /// IsError for a code above 0, with the table's message for it.
        /// </summary>
        public ValidResult GetValidationResult(long code)
        {
            ValidResult result = new ValidResult();
            if (code <= 0)
                return result;
            result.IsError = true;
            result.ErrorCode = code;
            result.Message = GetString("_" + code);
            return result;
        }
    }

    /// <summary>
    /// The Baidu error messages read by ResManager.
    /// </summary>
    public static class ResBaidu
    {
        public static readonly ErrorTable ResourceManager = new ErrorTable("ResBaidu");
    }
}
