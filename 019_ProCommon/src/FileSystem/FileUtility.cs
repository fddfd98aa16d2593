/*
 * Moves files on a thread-pool task, either to the recycle bin through FileHelper or into a target
 * folder, and reports the outcome as a bool. Exceptions thrown inside either task are caught and
 * turned into false.
 */
namespace Pro.Common.FileSystem;

#region
using System;
using System.IO;
using System.Threading.Tasks;
using Pro.Common.Logging;
using Pro.Common.Strings;
#endregion

public class FileUtility(ILogger logger) : IFileUtility
{
    private readonly ILogger _logger = logger;

    public async Task<bool> MoveToRecycleBin(string filePath)
    {
        return await Task.Run(() =>
        {
            try
            { return FileHelper.MoveToRecycleBin(filePath); }
            catch
            {
                // Any failure from the helper becomes false with no log entry.
                return false;
            }
        });
    }

    public async Task<bool> MoveToFolder(string filePath, string targetFolder)
    {
        return await Task.Run(() =>
        {
            try
            {
                var targetFiles = Directory.GetFiles(targetFolder);
                var fileExtension = Path.GetExtension(filePath);
                var name = Path.GetFileNameWithoutExtension(filePath);
                // The file names in the folder are compared without extensions, so the extension
                // from the source path is appended again afterwards.
                name = name.DuplicateName(targetFiles, Path.GetFileNameWithoutExtension, false);
                var targetPath = Path.Combine(targetFolder, name + fileExtension);

                File.Move(filePath, targetPath);
                return true;
            }
            catch (Exception ex)
            {
                // This also covers a missing target folder, which makes Directory.GetFiles throw.
                _logger.Error("Unable to move file \"{0}\" to \"{1}\" with error - {2}", filePath, targetFolder, ex);
                return false;
            }
        });
    }


}
