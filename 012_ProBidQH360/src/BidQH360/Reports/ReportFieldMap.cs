/*
 * Maps a database key and a report name to the list of field names for that report. GetReportNames
 * hands out the shared ReportNames dictionary only for keys of type DBType.WDWSXAPR. GetFields
 * routes that same key type to GetSearchAdFields, which compares the report name against seventeen
 * protected strings and passes the call on to the matching FieldSource class. The static
 * constructor fills ReportNames with those same seventeen strings, each mapped to itself, so a
 * name read from ReportNames lines up with one branch of GetSearchAdFields. Every other key type
 * gets a new empty collection.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Pro.Bidding.SQLite;

namespace BidQH360.Reports {
    internal class ReportFieldMap
    {
        /// <summary>
        /// The same instance is returned to every WDWSXAPR caller, so a change made through any
        /// returned reference is seen by all later callers.
        /// </summary>
        internal static Dictionary<string, string> ReportNames;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Dictionary<string, string> GetReportNames(DBKey c)
        {
            // A null key throws here, while GetFields returns an empty list for the same input, so
            // callers must handle the two cases differently.
            if (c == null)
            {
                throw new Exception(global::ProtectedStrings.Get(11818));
            }
            switch (c.Type)
            {
                case DBType.WDWSXAPR:
                    return ReportFieldMap.ReportNames;
                // A new dictionary is built on each call for unlisted key types, so writing to it
                // never touches ReportNames.
                default:
                    return new Dictionary<string, string>();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<string> GetFields(DBKey c, string e)
        {
            // A null key yields an empty list rather than an exception.
            if (c == null)
            {
                return new List<string>();
            }
            // Only WDWSXAPR keys have fields; for any other DBType value the result is an empty
            // list, the same as for an unknown report name.
            switch (c.Type)
            {
                case DBType.WDWSXAPR:
                    return ReportFieldMap.GetSearchAdFields(c, e);
                default:
                    return new List<string>();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<string> GetSearchAdFields(DBKey c, string e)
        {
            // String == compares by value and is case-sensitive, so a name that differs only in
            // letter case from every protected string falls through to the empty list. The tests
            // run in order and the first match returns.
            string text2 = e;
            if (text2 == global::ProtectedStrings.Get(11840))
            {
                // Both the key and the unchanged report name are passed through, so each
                // FieldSource can look at the key again.
                return global::Reports.FieldSource01.Get(c, e);
            }
            if (text2 == global::ProtectedStrings.Get(11868))
            {
                return global::Reports.FieldSource02.Get(c, e);
            }
            if (text2 == global::ProtectedStrings.Get(11896))
            {
                return global::Reports.FieldSource03.Get(c, e);
            }
            if (text2 == global::ProtectedStrings.Get(11924))
            {
                return global::Reports.FieldSource04.Get(c, e);
            }
            if (text2 == global::ProtectedStrings.Get(11952))
            {
                return global::Reports.FieldSource05.Get(c, e);
            }
            if (text2 == global::ProtectedStrings.Get(11982))
            {
                return global::Reports.FieldSource06.Get(c, e);
            }
            if (text2 == global::ProtectedStrings.Get(12012))
            {
                return global::Reports.FieldSource07.Get(c, e);
            }
            if (text2 == global::ProtectedStrings.Get(12040))
            {
                return global::Reports.FieldSource08.Get(c, e);
            }
            if (text2 == global::ProtectedStrings.Get(12068))
            {
                return global::Reports.FieldSource09.Get(c, e);
            }
            if (text2 == global::ProtectedStrings.Get(12096))
            {
                return global::Reports.FieldSource10.Get(c, e);
            }
            if (text2 == global::ProtectedStrings.Get(12126))
            {
                return global::Reports.FieldSource11.Get(c, e);
            }
            if (text2 == global::ProtectedStrings.Get(12156))
            {
                return global::Reports.FieldSource12.Get(c, e);
            }
            if (text2 == global::ProtectedStrings.Get(12184))
            {
                return global::Reports.FieldSource13.Get(c, e);
            }
            if (text2 == global::ProtectedStrings.Get(12212))
            {
                return global::Reports.FieldSource14.Get(c, e);
            }
            if (text2 == global::ProtectedStrings.Get(12240))
            {
                return global::Reports.FieldSource15.Get(c, e);
            }
            if (text2 == global::ProtectedStrings.Get(12268))
            {
                return global::Reports.FieldSource16.Get(c, e);
            }
            if (text2 == global::ProtectedStrings.Get(12298))
            {
                return global::Reports.FieldSource17.Get(c, e);
            }
            // Reached when no branch matches; a new empty list is returned instead of null.
            return new List<string>();
        }

        /// <summary>
        /// Instances hold no state; apart from the guard call, all behaviour is in the static
        /// members.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReportFieldMap() => global::RuntimeGuard.Initialize();

        [MethodImpl(MethodImplOptions.NoInlining)]
        static ReportFieldMap()
        {
            // The static constructor runs once, before the first use of any static member, so the
            // guard call comes before ReportNames is filled or read.
            global::RuntimeGuard.Initialize();
            // A report added here also needs a matching branch in GetSearchAdFields, or GetFields
            // returns nothing for it. The initializer uses Dictionary.Add, so two entries with
            // equal text throw ArgumentException; the type initializer then fails, and every later
            // use of the class throws TypeInitializationException.
            ReportNames = new Dictionary<string, string>()
            {
                {
                    global::ProtectedStrings.Get(11840),
                    global::ProtectedStrings.Get(11840)
                },
                {
                    global::ProtectedStrings.Get(11868),
                    global::ProtectedStrings.Get(11868)
                },
                {
                    global::ProtectedStrings.Get(11896),
                    global::ProtectedStrings.Get(11896)
                },
                {
                    global::ProtectedStrings.Get(11924),
                    global::ProtectedStrings.Get(11924)
                },
                {
                    global::ProtectedStrings.Get(11952),
                    global::ProtectedStrings.Get(11952)
                },
                {
                    global::ProtectedStrings.Get(11982),
                    global::ProtectedStrings.Get(11982)
                },
                {
                    global::ProtectedStrings.Get(12012),
                    global::ProtectedStrings.Get(12012)
                },
                {
                    global::ProtectedStrings.Get(12040),
                    global::ProtectedStrings.Get(12040)
                },
                {
                    global::ProtectedStrings.Get(12068),
                    global::ProtectedStrings.Get(12068)
                },
                {
                    global::ProtectedStrings.Get(12096),
                    global::ProtectedStrings.Get(12096)
                },
                {
                    global::ProtectedStrings.Get(12126),
                    global::ProtectedStrings.Get(12126)
                },
                {
                    global::ProtectedStrings.Get(12156),
                    global::ProtectedStrings.Get(12156)
                },
                {
                    global::ProtectedStrings.Get(12184),
                    global::ProtectedStrings.Get(12184)
                },
                {
                    global::ProtectedStrings.Get(12212),
                    global::ProtectedStrings.Get(12212)
                },
                {
                    global::ProtectedStrings.Get(12240),
                    global::ProtectedStrings.Get(12240)
                },
                {
                    global::ProtectedStrings.Get(12268),
                    global::ProtectedStrings.Get(12268)
                },
                {
                    global::ProtectedStrings.Get(12298),
                    global::ProtectedStrings.Get(12298)
                }
            };
        }
    }
}
