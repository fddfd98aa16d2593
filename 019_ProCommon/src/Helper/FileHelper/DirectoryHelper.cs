using System.IO;

namespace Pro.Common.Helper.FileHelper
{
    /// <summary>
    /// Clean-up of downloaded and cached files; a file or folder that is already gone is not an error.
    /// </summary>
    public static class DirectoryHelper
    {
        public static void DeleteFile(string path)
        {
            if (File.Exists(path))
            {
                File.SetAttributes(path, FileAttributes.Normal);
                File.Delete(path);
            }
        }

        /// <summary>
        /// Deletes the folder with everything in it.
        /// </summary>
        public static void DeleteDirectory(string path)
        {
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
        }

        /// <summary>
        /// The folder's direct subfolders not written to for more than olderThanDays days, oldest first, at most
        /// maxCount of them; none when the folder is missing.
        /// </summary>
        public static List<string> FindSubDirectories(string path, int maxCount, int olderThanDays)
        {
            if (!Directory.Exists(path))
            {
                return new List<string>();
            }

            var limit = DateTime.Now.AddDays(-olderThanDays);
            return new DirectoryInfo(path).GetDirectories()
                .Where(d => d.LastWriteTime < limit)
                .OrderBy(d => d.LastWriteTime)
                .Take(maxCount)
                .Select(d => d.FullName)
                .ToList();
        }

        /// <summary>
        /// The bytes of all files in the folder and its subfolders (0 when it is missing).
        /// </summary>
        public static long GetDirectorySize(string path)
        {
            if (!Directory.Exists(path))
            {
                return 0;
            }

            return new DirectoryInfo(path).EnumerateFiles("*", SearchOption.AllDirectories).Sum(f => f.Length);
        }
    }
}
