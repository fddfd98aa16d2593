using System.IO;
using System.Runtime.InteropServices;

namespace Pro.Common
{
    /// <summary>
    /// Facts about this computer that the download folders are chosen by.
    /// </summary>
    public static class ComputerHelper
    {
        /// <summary>
        /// The root (e.g. "D:\") of the ready fixed drive with the most free space; empty when there is none.
        /// </summary>
        public static string GetLargestDriver()
        {
            var drive = DriveInfo.GetDrives()
                .Where(d => d.IsReady && d.DriveType == DriveType.Fixed)
                .OrderByDescending(d => d.AvailableFreeSpace)
                .FirstOrDefault();
            return drive == null ? string.Empty : drive.Name;
        }
    }

    /// <summary>
    /// Windows calls on other programs' windows.
    /// </summary>
    public static class DllImportHelper
    {
        /// <summary>
        /// Moves and sizes a window (user32 MoveWindow).
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool MoveWindow(IntPtr hWnd, int x, int y, int width, int height, bool repaint);
    }
}
