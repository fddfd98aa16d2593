using System.IO;
using System.IO.Compression;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using ZipFile = ICSharpCode.SharpZipLib.Zip.ZipFile;

namespace Pro.Common
{
    /// <summary>
    /// Zip archives (optionally with a password) of backups and downloads, and GZip of downloaded reports and of
    /// data sent to the services.
    /// </summary>
    public static class MyCompression
    {
        /// <summary>
        /// Packs the files (by their names, without folders) into a new zip file at zipFile. level is 0-9; a password
        /// encrypts the entries; comment is stored as the archive's comment.
        /// </summary>
        public static void MakeZipFile(string[] files, string zipFile, int level, string password, string comment)
        {
            using var zip = new ZipOutputStream(File.Create(zipFile));
            zip.SetLevel(level);
            if (!string.IsNullOrEmpty(password))
            {
                zip.Password = password;
            }

            if (!string.IsNullOrEmpty(comment))
            {
                zip.SetComment(comment);
            }

            foreach (var file in files)
            {
                zip.PutNextEntry(new ZipEntry(Path.GetFileName(file)) { DateTime = File.GetLastWriteTime(file) });
                using (var input = File.OpenRead(file))
                {
                    input.CopyTo(zip);
                }

                zip.CloseEntry();
            }
        }

        /// <summary>
        /// Unpacks the zip file into folder (created when missing); false when it cannot be read (e.g. a wrong
        /// password).
        /// </summary>
        public static bool UnMakeZipFile(string zipFile, string folder, string password, bool overwrite = true)
        {
            try
            {
                Directory.CreateDirectory(folder);
                using var zip = new ZipFile(zipFile);
                if (!string.IsNullOrEmpty(password))
                {
                    zip.Password = password;
                }

                var root = Path.GetFullPath(folder);
                foreach (ZipEntry entry in zip)
                {
                    var target = Path.GetFullPath(Path.Combine(root, entry.Name));
                    if (!target.StartsWith(root, StringComparison.Ordinal))
                    {
                        continue;
                    }

                    if (entry.IsDirectory)
                    {
                        Directory.CreateDirectory(target);
                        continue;
                    }

                    if (File.Exists(target) && !overwrite)
                    {
                        continue;
                    }

                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    using var input = zip.GetInputStream(entry);
                    using var output = File.Create(target);
                    input.CopyTo(output);
                }

                return true;
            }
            catch (Exception e) when (e is IOException or ZipException or UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// Unpacks the GZip file into the file target; false when it cannot be read.
        /// </summary>
        public static bool UnMakeGZipFile(string gzipFile, string target)
        {
            try
            {
                using var input = new GZipStream(File.OpenRead(gzipFile), CompressionMode.Decompress);
                using var output = File.Create(target);
                input.CopyTo(output);
                return true;
            }
            catch (Exception e) when (e is IOException or InvalidDataException or UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// The text of a GZip stream (such as a compressed web response), read with the given encoding.
        /// </summary>
        public static string UnMakeGZipToString(Stream stream, Encoding encoding)
        {
            using var gzip = new GZipStream(stream, CompressionMode.Decompress);
            using var reader = new StreamReader(gzip, encoding);
            return reader.ReadToEnd();
        }

        /// <summary>
        /// The UTF-8 text of GZip bytes.
        /// </summary>
        public static string UnMakeGZipToStringUTF8(byte[] data)
        {
            return UnMakeGZipToString(new MemoryStream(data), Encoding.UTF8);
        }

        /// <summary>
        /// The text's UTF-8 bytes, GZip-compressed.
        /// </summary>
        public static byte[] CompressToByteUtf8(string text)
        {
            using var output = new MemoryStream();
            using (var gzip = new GZipStream(output, CompressionLevel.Optimal))
            {
                var bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
                gzip.Write(bytes, 0, bytes.Length);
            }

            return output.ToArray();
        }
    }
}
