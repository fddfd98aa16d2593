/*
 * Supplies filter strings per media and document kind, builds custom filters from a group and
 * extension list, and tests whether a file name counts as importable.
 */
namespace Pro.Common.FileSystem;

public interface IFileFilterProvider
{
    string AudioFilter { get; }

    string AudioOnlyFilter { get; }

    string ImageFilter { get; }

    string ImageOnlyFilter { get; }

    string VideoFilter { get; }

    string VideoOnlyFilter { get; }

    string VisualFilter { get; }

    string VisualOnlyFilter { get; }

    string TextFilter { get; }

    string AllTextFilter { get; }

    string AllPowerPointFilter { get; }

    string PDFFilter { get; }

    string ChordChartFileFilter { get; }

    string ProPresentationFilter { get; }

    string ProPresentationBundleFilter { get; }

    string ProPlaylistFilter { get; }

    string ProThemeFilter { get; }

    string MediaFileFilter { get; }

    string ImportableFileFilter { get; }

    /// <summary>
    /// Combines one extension group with any number of extensions, including none through params,
    /// into a single filter string; allowAllTypes is a separate switch on the result.
    /// </summary>
    string CustomizeFilextension(
        FileExtensionGroup group,
        bool allowAllTypes,
        params string[] extensions);

    bool IsImportableMediaFile(string filename);

    bool IsImportableVisualMediaFile(string filename);
}
