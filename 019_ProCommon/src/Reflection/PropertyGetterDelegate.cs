/*
 * Untyped getter signature: takes an instance and returns a value as object.
 */
namespace Pro.Common.Reflection;

public delegate object PropertyGetterDelegate(object instance);
