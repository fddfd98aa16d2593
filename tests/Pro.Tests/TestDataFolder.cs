using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace Pro.Tests
{
    /// <summary>
    /// The program keeps its databases in the user's data folder (Pro/DB under LocalApplicationData), which one program
    /// alone uses (App's single-instance mutex). Test runs of several worktrees run at once: in one shared folder each
    /// run's bidding managers took the others' due rounds from the shared bidding databases and ended them against their
    /// own stand-in platform, which knows none of those accounts. Each test run gets a data folder of its own (Linux reads
    /// LocalApplicationData from XDG_DATA_HOME), set before any test touches the program.
    /// </summary>
    internal static class TestDataFolder
    {
        [ModuleInitializer]
        internal static void Install()
        {
            string folder = Path.Combine(Path.GetTempPath(), "pro-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
            AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { Directory.Delete(folder, true); } catch (IOException) { } catch (UnauthorizedAccessException) { } };
        }
    }
}
