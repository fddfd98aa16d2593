/*
 * Shares two star grid lengths, built once in the static constructor: 0* gives a row or column no
 * space, while 1* gives it one proportional share.
 */
using System.Windows;

namespace Pro.GallaLor.CommonClass
{
    public class StaticDataSource
    {
        public static GridLength ZeroGridLength { get; set; }
        public static GridLength OneGridLength { get; set; }

        static StaticDataSource()
        {
            ZeroGridLength = new GridLength(0, GridUnitType.Star);
            OneGridLength = new GridLength(1, GridUnitType.Star);
        }
    }
}
