/*
 * Maps error codes to messages stored in a resource table under underscore-prefixed keys, and
 * wraps numeric codes in a validation result.
 */
using System.Text;

namespace Pro.Error
{
    public class ResManager
    {
        public static string GetErrorMessage(string code)
        {
            return ResBaidu.ResourceManager.GetString("_" + code);
        }

        public static ValidResult GetValidationResult(long aCode)
        {
            ValidResult result = new ValidResult();
            // Codes of zero or below mean success and skip the lookup; code 42 reads key "_42".
            if (aCode <= 0)
            {
                result.IsError = false;
                return result;
            }

            result.IsError = true;
            result.ErrorCode = aCode;
            result.Message = ResBaidu.ResourceManager.GetString("_" + aCode);
            return result;
        }

        public static ValidResult GetValidationResult()
        {
            return GetValidationResult(0);
        }
    }

}
