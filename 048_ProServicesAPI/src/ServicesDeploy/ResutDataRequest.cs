using System;

namespace Pro.ServicesAPI.ServicesDeploy
{
    /// <summary>
    /// The service's answer to one HTTP request: its header and its body (JSON text, decrypted by
    /// RequestBase).
    /// </summary>
    [Serializable]
    public class ResutDataRequest
    {
        public ResutHeader Header { get; set; }

        public string Body { get; set; }

        public ResutDataRequest()
        {
            Header = new ResutHeader();
        }
    }

    /// <summary>
    /// An answer whose body has been read into an object.
    /// </summary>
    [Serializable]
    public class ResutData
    {
        public ResutHeader Header { get; set; }

        public object Body { get; set; }
    }

    /// <summary>
    /// The header of an answer: its status, the service's timestamp (the key of the encrypted
    /// body) and a description of a failure.
    /// </summary>
    [Serializable]
    public class ResutHeader
    {
        public enum ResutStatus
        {
            Success = 0,
            OK = Success,
            SuccessWithFailure = 1,
            Failure = 2,
            SystemFailure = 3,
            /// <summary>
            /// The request did not reach the service or got no answer.
            /// </summary>
            SoftFailure = 4
        }

        public ResutStatus Status { get; set; }

        public long Timestamp { get; set; }

        public string Desc { get; set; }
    }

    /// <summary>
    /// The header of a request: the program's token, the access token (encrypted with the
    /// timestamp) and the timestamp.
    /// </summary>
    [Serializable]
    public class RequestHeader
    {
        public string Token { get; set; }

        public string AccessToken { get; set; }

        public long Timestamp { get; set; }
    }
}
