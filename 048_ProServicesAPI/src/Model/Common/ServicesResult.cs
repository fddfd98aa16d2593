using System.Collections.Generic;
using Pro.Common;

namespace Pro.ServicesAPI.Model.Common
{
    /// <summary>
    /// The answer of the service to one call: its status, its data (JSON text, or an object
    /// already read) and the failures it reports.
    /// </summary>
    public class ServicesResult
    {
        public ResultStatus Status { get; set; }

        public object Data { get; set; }

        public List<ResultFailure> Failures { get; set; }

        /// <summary>
        /// The data as T: an object of that type as it is, JSON text read into it; null data gives
        /// default(T).
        /// </summary>
        public T GetData<T>()
        {
            if (Data == null)
                return default(T);
            if (Data is T)
                return (T)Data;
            string json = Data as string ?? MyJson.SerializeObject(Data);
            return MyJson.Deserialize<T>(json);
        }
    }

    /// <summary>
    /// One failure the service reports: its code (e.g. "10004" wrong name or password, "10007"
    /// wrong picture code) and its text.
    /// </summary>
    public class ResultFailure
    {
        public string ErrorCode { get; set; }

        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// How a call ended. OK and Suceess are the same value (callers use both names).
    /// </summary>
    public enum ResultStatus
    {
        Suceess = 0,
        OK = Suceess,
        /// <summary>
        /// The service answered with an error of the data.
        /// </summary>
        DataError = 1,
        /// <summary>
        /// The service could not be reached.
        /// </summary>
        WebExceptionError = 2,
        /// <summary>
        /// The call failed on this machine (a bad answer, a user already signed in ...).
        /// </summary>
        LOCAL_EXCEPTION = 3,
        /// <summary>
        /// The licence of the program is not in force.
        /// </summary>
        LICENSE_APPDISABLED = 4
    }
}
