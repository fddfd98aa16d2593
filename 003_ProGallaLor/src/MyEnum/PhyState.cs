/*
 * States numbered from Hide at 0 to Complete at 4; an unset value reads as Hide.
 */
using Pro.Common.Attributes;

namespace Pro.GallaLor.MyEnum
{
    public enum PhyState
    {
        Hide,Loading,Ready,PhyIng,Complete
    }
}
