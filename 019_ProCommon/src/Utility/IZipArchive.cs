/*
 * Declares an archive that hands each of its entries, with its filename and an extract method, to
 * a callback.
 */
using System;

namespace Pro.Common.Utility;

public interface IZipEntry {
    public string Filename { get; }
    public void Extract(string targetFilePath);
}

public interface IZipArchive {
    public void ExtractEntries(Action<IZipEntry> entryCallback);
}
