/*
 * Wraps static text-file writing in an injectable interface, passing each call unchanged to
 * FileHelper.
 */
using System;
using System.Threading.Tasks;

namespace Pro.Common.FileSystem
{
    public class FileService:IFileService
    {
        public async Task WriteToTextFileAsync(string filePath, string contents)
        {
            // Awaited so failures from the helper reach this method's caller.
            await FileHelper.WriteToTextFileAsync(filePath, contents);
        }
    }
    public interface IFileService
    {
        Task WriteToTextFileAsync(string filePath, string contents);
    }
}
