/*
 * Extraction sends each entry's path through sanitizing and an optional path strategy before
 * writing it under the destination. Both zip methods write UTF-8 entry names with optimal
 * compression, and the excluding variant filters files by their containing folder.
 */
namespace Pro.Common.Utility;

using System;
using System.IO;
using System.IO.Compression;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FileSystem;
using Zip;

public static class ZipHelper
{
    internal static readonly Encoding FilenameEncoding = Encoding.UTF8;

    public static void UnzipFile(
        this string filename,
        string destination,
        IUnzipPathStrategy unzipPathStrategy = null) =>
        new ZipArchive(filename).UnzipFile(destination, unzipPathStrategy);

    public static void UnzipFile(
        this IZipArchive archive,
        string destination,
        IUnzipPathStrategy unzipPathStrategy = null) =>
        archive.ExtractEntries(entry =>
        {
            var sanitizedFilename = FileHelper.SanitizeFilePath(entry.Filename, "_");
            // The strategy receives the already sanitized path; with no strategy the sanitized
            // path is used as is, and a null destination leaves it without a base folder.
            var filename = unzipPathStrategy?.GetFilename(sanitizedFilename) ?? sanitizedFilename;
            entry.Extract(destination == null ? filename : Path.Combine(destination, filename));
        });

    public static void ZipFolder(string sourceDirectoryName, string destinationArchiveFileName)
    {
        ZipFile.CreateFromDirectory(
            sourceDirectoryName,
            destinationArchiveFileName,
            CompressionLevel.Optimal,
            includeBaseDirectory: false,
            entryNameEncoding: FilenameEncoding);
    }

    public static void ZipFolderExcluding(
        string sourceDirectoryName, 
        string destinationArchiveFileName, 
        IEnumerable<string> excludedFolders)
    {
        // Each exclusion becomes an absolute path under the source folder with trailing separators
        // dropped, so "bin" and "bin/" match alike; an absolute exclusion replaces the source
        // folder in Path.Combine.
        var excludedFoldersNormalized = excludedFolders
            .Select(f => Path.GetFullPath(Path.Combine(sourceDirectoryName, f.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar))))
            .Select(f => f.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar))
            .ToList();
        var files = Directory.EnumerateFiles(
            sourceDirectoryName,
            searchPattern: "*",
            searchOption: SearchOption.AllDirectories);

        // Create mode writes a new archive, and the using declaration disposes it when the method
        // ends, which finishes the zip file.
        using var archive = ZipFile.Open(destinationArchiveFileName, ZipArchiveMode.Create, FilenameEncoding);

        foreach (var file in files)
        {
            // Example with exclusion root/bin: a file in root/bin/x fails the prefix test and is
            // skipped, while a file in root/bin2 is kept because the prefix must end in a
            // separator; matching ignores case.
            var directory = Path.GetFullPath(Path.GetDirectoryName(file));
            var normalizedFileDir = directory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

            // Does full-path comparison instead, path relative to zipping folder:
            var isIncluded = !excludedFoldersNormalized.Any(
                ex => normalizedFileDir.Equals(ex, StringComparison.OrdinalIgnoreCase) 
                      || normalizedFileDir.StartsWith(ex + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase));

            if (isIncluded)
            {
                var entryName = Path.GetRelativePath(sourceDirectoryName, file);
                archive.CreateEntryFromFile(file, entryName, CompressionLevel.Optimal);
            }
        }
    }
}
