/*
 * Declares how flags are set, listed and tested for being set.
 */
using System.Collections.Generic;

namespace Pro.Common;

public interface IFlagService
{
    void SetFlag(Flag flag);
    IEnumerable<Flag> GetFlags();
    bool IsFlagSet(Flag flag);
}
