/*
 * Untyped setter signature: takes an instance and a value, both as object.
 */
namespace Pro.Common.Reflection;

public delegate void PropertySetterDelegate(object instance, object value);
