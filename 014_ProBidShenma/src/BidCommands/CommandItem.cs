/*
 * Data holder bundling an ICommand with a DBKey, a list of string values, a tag, a callback and a
 * CommandSource, with no logic of its own.
 */
using System;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Common;
using System.Collections.Generic;

using BidSources;

namespace BidCommands
{
    internal class CommandItem
    {
        internal Pro.BidSqlite.ICommand Command { get; set; }
        internal DBKey Key { get; set; }
        internal List<string> Values { get; set; }
        public string Tag { get; set; }
        public Action Callback { get; set; }
        public BidSources.CommandSource Source { get; set; }
    }
}
