/*
 * Turns an object value into its encoded string form.
 */
namespace Pro.Common.DataStore;

public delegate string EncoderDelegate(object decodedValue);
