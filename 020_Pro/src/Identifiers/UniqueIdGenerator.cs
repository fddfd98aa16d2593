/*
 * Builds an identifier from a new Guid's text with one pooled substring removed, while holding a
 * static lock.
 */
using System;

namespace Identifiers;

internal class UniqueIdGenerator
{
    private static object syncRoot = StringPool.GetString(5632);

    public static string CreateId()
    {
        lock (syncRoot)
        {
            Guid guid = Guid.NewGuid();
            return guid.ToString().Replace(StringPool.GetString(0), string.Empty);
        }
    }
}
