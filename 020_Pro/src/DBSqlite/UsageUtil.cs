/*
 * Keeps one static dictionary, shared across the process, mapping string keys to
 * gYDUAT3CrvGqOl3VRP values.
 */
using System.Collections.Generic;
using RlvjMh7elmS7oFvFRD;

namespace DBSqlite
{
    internal class UsageUtil
    {
        /// <summary>
        /// Starts empty; Add throws on a duplicate key, while indexer assignment overwrites it.
        /// </summary>
        public static Dictionary<string, gYDUAT3CrvGqOl3VRP> Usages = new Dictionary<string, gYDUAT3CrvGqOl3VRP>();
    }
}
