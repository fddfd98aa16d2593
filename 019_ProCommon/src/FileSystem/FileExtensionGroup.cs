namespace Pro.Common.FileSystem;

/// <summary>
/// A named set of file extensions (each with its leading dot, e.g. ".png") shown as one entry of a file dialog filter.
/// </summary>
public record FileExtensionGroup(string DisplayName, string[] SupportedExtensions);
