/*
 * Splits a comma-separated string into a list, blanking bracket and double-quote characters; null
 * input returns null rather than an empty list.
 */
using System;
using System.Collections.Generic;
using Pro.GallaLor.Common;

namespace Pro.GallaLor.Common
{
    public class GetDomain
    {
        public static List<string> GetDomains(string str)
        {
            List<string> result = new List<string>();
            if (str != null)
            {
                string[] strs = str.Split(',');
                foreach (string ss in strs)
                {
                    // Characters are replaced by spaces, not removed, and nothing is trimmed:
                    // input ["a","b"] yields "  a " and " b  ".
                    result.Add(ss.Replace('[', ' ').Replace(']', ' ').Replace('"',' '));
                }
                return result;
            }
            return null;
        }
    }
}
