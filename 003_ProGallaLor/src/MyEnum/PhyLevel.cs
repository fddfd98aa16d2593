/*
 * Grades numbered from Default at 0 to Error at 4; Default is the zero value.
 */
using Pro.Common.Attributes;

namespace Pro.GallaLor.MyEnum
{
    public enum PhyLevel
    {
        Default, Right, Tip, Warning, Error
    }
}
