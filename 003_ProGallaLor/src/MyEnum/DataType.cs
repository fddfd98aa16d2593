/*
 * Eight data kinds, numbered from Account at 0 to Region at 7.
 */
using Pro.Common.Attributes;

namespace Pro.GallaLor.MyEnum
{
    public enum DataType
    {
        Account, Plan, Group, Keyword, Idea, Sublink, Queryword ,Region
    }
}
