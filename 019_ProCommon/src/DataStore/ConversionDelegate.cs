/*
 * Converts one string value into another string.
 */
namespace Pro.Common.DataStore;

public delegate string ConversionDelegate(string value);
