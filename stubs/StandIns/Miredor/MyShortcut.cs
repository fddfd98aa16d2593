// Stand-in for the maker's WPF control library's shortcut writer (Miredor.SoftWare.WPF.MyControl.Option.MyShortcut): writes a Windows
// shell link (.lnk) through the shell's own scripting object; where there is no Windows shell it writes nothing.
using System;

namespace Miredor.SoftWare.WPF.MyControl.Option
{
    public class MyShortcut
    {
        public string Path { get; set; }
        public string WorkingDirectory { get; set; }
        public string Arguments { get; set; }
        public string Description { get; set; }

        /// <summary>Writes the link to path, replacing one already there; false when no shell can write it.</summary>
        public bool Save(string path)
        {
            Type shellType = OperatingSystem.IsWindows() ? Type.GetTypeFromProgID("WScript.Shell") : null;
            if (shellType == null) return false;
            dynamic shell = Activator.CreateInstance(shellType);
            dynamic link = shell.CreateShortcut(path);
            link.TargetPath = Path;
            link.WorkingDirectory = WorkingDirectory;
            link.Arguments = Arguments;
            link.Description = Description;
            link.Save();
            return true;
        }
    }
}
