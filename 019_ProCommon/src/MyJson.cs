using Newtonsoft.Json;

namespace Pro.Common
{
    /// <summary>
    /// JSON text to and from objects (Json.NET with its default settings).
    /// </summary>
    public static class MyJson
    {
        public static string SerializeObject(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        /// <summary>
        /// Leaves out members whose value is null; a null value gives defaultValue.
        /// </summary>
        public static string SerializeObjectIgnoreNull(object value, string defaultValue)
        {
            if (value == null)
            {
                return defaultValue;
            }

            return JsonConvert.SerializeObject(value, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
        }

        /// <summary>
        /// Malformed text throws; empty text gives default(T).
        /// </summary>
        public static T Deserialize<T>(this string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
