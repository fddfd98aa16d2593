/*
 * Records activated flags in one in-memory list that the set and query methods share.
 */
using System.Collections.Generic;
using System.Linq;
using Pro.Common.Logging;

namespace Pro.Common;

public class FlagService : IFlagService
{
    public IEnumerable<Flag> GetFlags() { return _flags; }

    public bool IsFlagSet(Flag flag) { return _flags.Contains(flag); }

    public void SetFlag(Flag flag)
    {
        // This check keeps duplicates out, so repeating a flag neither adds nor logs it.
        if (!_flags.Contains(flag))
        {
            _flags.Add(flag);
            Logging.Log.Info($"Flag Activated {flag}");
        }
    }

    private readonly List<Flag> _flags = new();
}
