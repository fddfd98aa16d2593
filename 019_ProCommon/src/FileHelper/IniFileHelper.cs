using System.IO;
using System.Text;

namespace Pro.Common.FileHelper
{
    /// <summary>
    /// An INI file of "[section]" headers and "key=value" lines. Reads see the file as it is on disk; each write
    /// saves the file at once (creating it when missing). Section and key names ignore case.
    /// </summary>
    public class IniFileHelper
    {
        private readonly string _path;

        public IniFileHelper(string path)
        {
            _path = path;
        }

        public string ReadString(string section, string key, string defaultValue)
        {
            var lines = ReadLines();
            var at = FindKey(lines, section, key, out _);
            return at < 0 ? defaultValue : lines[at].Substring(lines[at].IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// The value as a number; a missing or unreadable value gives defaultValue.
        /// </summary>
        public int ReadInteger(string section, string key, int defaultValue)
        {
            return int.TryParse(ReadString(section, key, null), out var value) ? value : defaultValue;
        }

        /// <summary>
        /// Whether the section holds the key.
        /// </summary>
        public bool ValueExists(string section, string key)
        {
            return FindKey(ReadLines(), section, key, out _) >= 0;
        }

        public void WriteString(string section, string key, string value)
        {
            var lines = ReadLines();
            var at = FindKey(lines, section, key, out var sectionEnd);
            var line = key + "=" + value;
            if (at >= 0)
            {
                lines[at] = line;
            }
            else if (sectionEnd >= 0)
            {
                lines.Insert(sectionEnd, line);
            }
            else
            {
                lines.Add("[" + section + "]");
                lines.Add(line);
            }

            Save(lines);
        }

        /// <summary>
        /// Writes the file out again as it stands.
        /// </summary>
        public void UpdateFile()
        {
            Save(ReadLines());
        }

        private List<string> ReadLines()
        {
            return File.Exists(_path) ? File.ReadAllLines(_path, Encoding.UTF8).ToList() : new List<string>();
        }

        private void Save(List<string> lines)
        {
            var folder = Path.GetDirectoryName(Path.GetFullPath(_path));
            Directory.CreateDirectory(folder);
            File.WriteAllLines(_path, lines, Encoding.UTF8);
        }

        /// <summary>
        /// The line of the key in the section (-1 when absent); sectionEnd is where a new key of the section goes
        /// (-1 when the section is absent).
        /// </summary>
        private static int FindKey(List<string> lines, string section, string key, out int sectionEnd)
        {
            sectionEnd = -1;
            var inSection = false;
            for (var i = 0; i < lines.Count; i++)
            {
                var line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    if (inSection)
                    {
                        return -1;
                    }

                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    if (inSection)
                    {
                        sectionEnd = i + 1;
                    }

                    continue;
                }

                if (!inSection || line.Length == 0 || line.StartsWith(";"))
                {
                    continue;
                }

                sectionEnd = i + 1;
                var equals = line.IndexOf('=');
                if (equals > 0 && string.Equals(line.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
