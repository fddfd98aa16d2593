/*
 * Copies one file to another path in 1 MB blocks, raising events when the copy starts, after each
 * block and when it ends. The call is synchronous, so handlers run on the calling thread between
 * blocks. After a successful stream copy, the destination gets the source's last-write time and
 * attributes. Errors are logged and reported through CopyCompleted with false instead of being
 * thrown.
 */
using System;
using System.IO;
using Pro.Common.Logging;

namespace Pro.Common.Utility
{
    using Log = Pro.Common.Logging.Log;

    /// <summary>
    /// Custom File Copy with Event callbacks for Copy Started, Progress Changed and Copy Completed
    /// </summary>
    public class CustomFileCopy
    {
        public string Source { get; }
        public string Destination { get; }

        public CustomFileCopy(string source, string destination)
        {
            Source = source;
            Destination = destination;
        }

        public event Action CopyStarted;

        public event Action<double> ProgressChanged;

        public event Action<bool, string, string> CopyCompleted;

        public void Copy()
        {
            bool copyResult = true;
            bool destCreated = false;
            // One buffer is reused for every read; a 2.5 MB file reads 1 MB, 1 MB and 0.5 MB,
            // reporting 40, 80 and 100 percent.
            byte[] buffer = new byte[1024 * 1024]; // 1MB buffer

            try
            {
                // The parent folder is created before the length check, so it exists even when an
                // empty source copies nothing.
                Directory.CreateDirectory(Path.GetDirectoryName(Destination));

                CopyStarted?.Invoke();

                using (var source = new FileStream(Source, FileMode.Open, FileAccess.Read))
                {
                    var length = source.Length;

                    // An empty source reports failure and returns here, so CopyCompleted fires
                    // once and no destination file is opened.
                    if (length <= 0)
                    {
                        CopyCompleted?.Invoke(false, Source, Destination);
                        return;
                    }
                    else
                    {
                        using (var dest = new FileStream(Destination, FileMode.Create, FileAccess.Write))
                        {
                            // Set only once the destination is open, so a failure to open it
                            // leaves any existing file in place.
                            destCreated = true;
                            long totalBytes = 0;
                            int currentBlockSize;

                            while ((currentBlockSize = source.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                totalBytes += currentBlockSize;
                                // The running total over the length taken at open gives the
                                // percentage reported after each block is written.
                                double percentage = totalBytes * 100.0 / length;

                                dest.Write(buffer, 0, currentBlockSize);

                                ProgressChanged?.Invoke(percentage);
                            }
                        }
                    }
                }

                var source1 = new FileInfo(Source);

                var dest1 = new FileInfo(Destination);

                // Done after both streams are disposed, so a later flush cannot move the time
                // again.
                dest1.LastWriteTimeUtc = source1.LastWriteTimeUtc;

                var fileAttributes = File.GetAttributes(Source);

                File.SetAttributes(Destination, fileAttributes);
            }
            catch (Exception ex)
            {
                Log.Error(string.Format("Error in copying file {0} to {1}: {2}", Source, Destination, ex));
                copyResult = false;
                // Removes a partial or unstamped destination written by this copy; an existing
                // file that was never opened for writing is kept.
                if (destCreated && File.Exists(Destination))
                {
                    File.Delete(Destination);
                }
            }

            // Reached on success and after any caught error, carrying the outcome.
            CopyCompleted?.Invoke(copyResult, Source, Destination);
        }
    }
}
