using System;

namespace Pro.Login.QH360
{
    /// <summary>
    /// JSON fields returned by the token request; the names match the JSON keys.
    /// </summary>
    class TokenResult
    {
        public Int32 errno { get; set; }

        public String errmsg { get; set; }

        public String token { get; set; }

    }



}
