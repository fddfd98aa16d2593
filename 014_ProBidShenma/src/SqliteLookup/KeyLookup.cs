/*
 * Maps a DBKey to lookup data by its Type: only BaiduArea keys get any data, while other types
 * yield an empty dictionary or list. GetTable returns the shared DefaultValues dictionary for such
 * keys. GetEntries passes the key and string g to GetAreaEntries, which picks one of three query
 * methods by comparing g with resource strings. A null key makes GetTable throw but makes
 * GetEntries return an empty list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Pro.Bidding.SQLite;

namespace SqliteLookup {
    internal class KeyLookup
    {
        /// <summary>
        /// Three key/value pairs built once from resource strings. Every BaiduArea call to GetTable
        /// returns this same instance rather than a copy.
        /// </summary>
        internal static Dictionary<string, string> DefaultValues = new Dictionary<string, string>
    {
        {
            TextResources.XcT7F9Jq5H(4374),
            TextResources.XcT7F9Jq5H(4402)
        },
        {
            TextResources.XcT7F9Jq5H(4430),
            TextResources.XcT7F9Jq5H(4458)
        },
        {
            TextResources.XcT7F9Jq5H(4486),
            TextResources.XcT7F9Jq5H(4514)
        }
    };

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Dictionary<string, string> GetTable(DBKey c)
        {
            DBKey dbkey = c;
            if (dbkey == null)
            {
                throw new Exception(TextResources.XcT7F9Jq5H(4268));
            }
            DBType type = dbkey.Type;
            DBType dbtype = type;
            if (dbtype == DBType.BaiduArea)
            {
                return KeyLookup.DefaultValues;
            }
            return new Dictionary<string, string>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<string> GetEntries(DBKey c, string g)
        {
            DBKey dbkey = c;
            if (dbkey == null)
            {
                return new List<string>();
            }
            DBType type = dbkey.Type;
            DBType dbtype = type;
            if (dbtype == DBType.BaiduArea)
            {
                return KeyLookup.GetAreaEntries(c, g);
            }
            return new List<string>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<string> GetAreaEntries(DBKey c, string g)
        {
            string text = g;
            string text2 = text;
            // String equality on g decides the route: resource 4290 goes to KeyedQueries, 4318 to
            // DefaultQueries and 4346 to AltQueries. Any other value gives an empty list.
            if (text2 != TextResources.XcT7F9Jq5H(4290))
            {
                if (text2 == TextResources.XcT7F9Jq5H(4318))
                {
                    return DefaultQueries.aaqbhNHref(c, g);
                }
                if (text2 == TextResources.XcT7F9Jq5H(4346))
                {
                    return AltQueries.NhjbnErdxb(c, g);
                }
                return new List<string>();
            }
            return KeyedQueries.mVAbNeesB9(c, g);
        }
    }
}
