/*
 * States of a pending row change; Update, Delete and Insert alias the Wait members.
 */
using System;

namespace Pro.BidShenma.BidManager.Enum
{
    public enum EDataStatus
    {
        Default,
        WaitInsert,
        WaitDelete,
        WaitUpdate,
        Update = WaitUpdate,
        Delete = WaitDelete,
        Insert = WaitInsert
    }
}
