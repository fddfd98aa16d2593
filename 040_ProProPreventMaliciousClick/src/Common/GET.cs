/*
 * Describes the envelope a service reply is read into: a nullable timestamp, an error block,
 * paging counters and an untyped result. Each part has a ToString that flattens it into one
 * semicolon-separated line of text.
 */
using System;

namespace Pro.ProPreventMaliciousClick.Common
{
    public class GET
    {
        public class ReslutModel
        {
            public long? timestamp { get; set; }
            public ErrorModel error { get; set; }
            public PagingModel paging { get; set; }
            /// <summary>
            /// Typed as object, so callers must cast or convert the payload themselves.
            /// </summary>
            public object result { get; set; }
            public class PagingModel
            {
                public int pageSize { get; set; }
                public int totalRecords { get; set; }
                public int totalPages { get; set; }
                public int currentPage { get; set; }
                public int currentRecord { get; set; }
                public int totalActuals { get; set; }

                public override string ToString()
                {
                    return string.Format("pageSize:{0};totalRecords:{1};totalPages:{2};currentPage:{3};currentRecord:{4};totalActuals:{5}",
                        pageSize, totalRecords, totalPages, currentPage, currentRecord, totalActuals);
                }
            }

            [Serializable]
            public class ErrorModel
            {
                public string code { get; set; }
                public string message { get; set; }
                public string[] details { get; set; }

                public override string ToString()
                {
                    // Each detail is followed by \r\n, so details "a" and "b" give "a\r\nb\r\n".
                    // Null details give an empty string, and a null code or message prints as
                    // empty.
                    string strMsg = string.Empty;
                    if (details != null)
                    {
                        foreach (var msg in details)
                        {
                            strMsg += msg + "\r\n";
                        }
                    }
                    return string.Format("code:{0};message:{1};details:{2}", code == null ? string.Empty : code, message == null ? string.Empty : message, strMsg);
                }
            }

            public override string ToString()
            {
                // Missing parts print as the word null; present ones use their own ToString, so an
                // error shows its code, message and details inline.
                return string.Format("timestamp:{0};error:{1};paging{2};result:{3}", timestamp,
               error == null ? "null" : error.ToString(), paging == null ? "null" : paging.ToString(),
               result == null ? "null" : result.ToString());
            }

        }

        public GET()
        {

        }
    }
}
