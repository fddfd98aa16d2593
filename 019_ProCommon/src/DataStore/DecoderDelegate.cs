/*
 * Turns an encoded string back into an object value.
 */
namespace Pro.Common.DataStore;

public delegate object DecoderDelegate(string encodedValue);
