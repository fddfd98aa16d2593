/*
 * Declares internal attributes that only store the names, types and string arrays given where they
 * are applied; none of them holds logic, so their effect depends on whatever code reads them. The
 * link attributes pair a source property name with a destination action, command or property name,
 * the disposal attributes list member names, and MapEnumAttribute pairs a source type with a
 * destination type plus optional name lists and method names.
 */
using System;

namespace Pro.Common.SourceGenerator.Attributes;

/// <summary>
/// AllowMultiple lets one member carry several links, each with its own source and action name.
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
internal class ActionLinkAttribute : Attribute
{
	public ActionLinkAttribute(string sourcePropertyName, string destinationActionName)
	{
		SourcePropertyName = sourcePropertyName;
		DestinationActionName = destinationActionName;
	}

	public string SourcePropertyName { get; }
	public string DestinationActionName { get; }
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
internal class AsyncDisposableAttribute : Attribute
{
	/// <summary>
	/// With no arguments, DisposedItems is an empty array rather than null.
	/// </summary>
	public AsyncDisposableAttribute(params string[] disposedItems)
	{
		DisposedItems = disposedItems;
	}

	public string[] DisposedItems { get; }
	public string? DisposeCallbackMethodName { get; set; }
	public string? AsyncExecutorFieldName { get; set; }
}

[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
internal class AumidAttribute : Attribute
{
	/// <summary>
	/// FileName is null when no argument is given; nullable annotations are switched off around its
	/// declaration.
	/// </summary>
	public AumidAttribute(string? fileName = null)
	{
		FileName = fileName;
	}

#nullable disable
	public string FileName { get; }
#nullable restore
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
internal class DisposableAttribute : Attribute
{
	public DisposableAttribute(params string[] disposedItems)
	{
		DisposedItems = disposedItems;
	}

	public string[] DisposedItems { get; }
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
internal class MapEnumAttribute : Attribute
{
	public MapEnumAttribute(Type source, Type destination)
	{
		Source = source;
		Destination = destination;
	}

	public Type Source { get; }
	public Type Destination { get; }

	/// <summary>
	/// These name arrays default to empty, so an unset list reads as no names rather than null.
	/// </summary>
	public string[] UnmatchedSourceNames { get; init; } = Array.Empty<string>();
	public string[] UnmatchedDestinationNames { get; init; } = Array.Empty<string>();

	public string[] ExcludeSourceNames { get; init; } = Array.Empty<string>();
	public string[] ExcludeDestinationNames { get; init; } = Array.Empty<string>();

	/// <summary>
	/// Left null unless set where the attribute is applied.
	/// </summary>
	public string? SourceToDestinationMethodName { get; init; }
	public string? DestinationToSourceMethodName { get; init; }

	public string? SourceDefaultValue { get; init; }
	public string? DestinationDefaultValue { get; init; }
}

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
internal class NotifyCanExecuteChangedLinkAttribute : Attribute
{
	public NotifyCanExecuteChangedLinkAttribute(string sourcePropertyName, string commandName)
	{
		SourcePropertyName = sourcePropertyName;
		CommandName = commandName;
	}

	public string SourcePropertyName { get; }
	public string CommandName { get; }
}

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
internal class PropertyLinkAttribute : Attribute
{
	public PropertyLinkAttribute(string sourcePropertyName, string destinationPropertyName)
	{
		SourcePropertyName = sourcePropertyName;
		DestinationPropertyName = destinationPropertyName;
	}

	public string SourcePropertyName { get; }
	public string DestinationPropertyName { get; }
}
