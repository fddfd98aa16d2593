/*
 * Declares access to an assembly's custom attributes, which may be null, its version and its
 * location.
 */
using System;

namespace Pro.Common.Versioning;

public interface IAssemblyInfoProvider {
    public T? GetCustomAttribute<T>() where T : Attribute;

    public Version Version { get; }
    public string Location { get; }
}
