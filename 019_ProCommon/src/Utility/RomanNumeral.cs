/*
 * Converts between integers and Roman numeral strings. Parsing adds up symbol values and takes
 * back earlier runs of smaller symbols, while formatting builds the string greedily from a fixed
 * value table.
 */
namespace Pro.Common.Utility;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

public static class RomanNumeral
{
    private static readonly ReadOnlyDictionary<char, int> RomanParseMap = new ReadOnlyDictionary<char, int>(new Dictionary<char, int>
    {
        { 'I', 1 },
        { 'V', 5 },
        { 'X', 10 },
        { 'L', 50 },
        { 'C', 100 },
        { 'D', 500 },
        { 'M', 1000 },
    });
    /// <summary>
    /// The code does not rely on dictionary enumeration order, because ToRomanNumeral sorts these
    /// keys in descending order.
    /// </summary>
    private static readonly ReadOnlyDictionary<int, string> OrderedRomanMap = new ReadOnlyDictionary<int, string>(new Dictionary<int, string>
    {
        { 1000 , "M" },
        { 900 , "CM" },
        { 500 , "D" },
        { 400 , "CD" },
        { 100 , "C" },
        { 90 , "XC" },
        { 50 , "L" },
        { 40 , "XL" },
        { 10 , "X" },
        { 9 , "IX" },
        { 5 , "V" },
        { 4 , "IV" },
        { 1 , "I" },
    });

    /// <summary>
    /// Case is ignored, and non-canonical forms such as IIX (8) are accepted. An empty string gives
    /// true with 0, and null input throws at ToUpperInvariant.
    /// </summary>
    public static bool ParseRomanNumeral(string data, out int value)
    {
        value = 0;

        var smallest = int.MaxValue;
        var groupTotal = 0;

        foreach (var c in data.ToUpperInvariant())
        {
            var current = 0;
            if (!RomanParseMap.TryGetValue(c, out current))
            {
                return false;
            }
            value += current;

            if (current <= smallest)
            {
                if (current < smallest)
                {
                    groupTotal = 0;
                }
                smallest = current;
                groupTotal += current;
            }
            else
            {
                value -= (groupTotal*2);
                smallest = current;
                groupTotal = current;

            }
        }
        return true;
    }

    public static string ToRomanNumeral(int value)
    {
        if (value == 0)
        {
            return "Nulla";
        }
        var returnValue = String.Empty;
        if (value < 0)
        {
            value *= -1;
            returnValue = "-";
        }
        // Largest value first: 1994 takes M, CM, XC and IV, giving MCMXCIV.
        foreach (var rm in OrderedRomanMap.OrderByDescending(rm => rm.Key))
        {
            while (value >= rm.Key)
            {
                returnValue += rm.Value;
                value -= rm.Key;
            }
        }
        return returnValue;
    }
}
