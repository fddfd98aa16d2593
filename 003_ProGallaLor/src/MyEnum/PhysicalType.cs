/*
 * The same eight names as DataType, in the same order, Account through Region.
 */
using Pro.Common.Attributes;

namespace Pro.GallaLor.MyEnum
{
    public enum PhysicalType
    {
        Account, Plan, Group, Keyword, Idea, Sublink, Queryword, Region
    }
}
