/*
 * Quality device scope: PC 0, Mobile 1, PCAndMobile 2. The combined case is its own value, not a
 * flag combination.
 */
using System;

namespace Pro.BidSogou.Enum.Download
{
    public enum EQualityDeviceType
    {
        PC,
        Mobile,
        PCAndMobile
    }
}
