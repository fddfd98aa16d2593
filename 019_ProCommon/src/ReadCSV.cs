using System.Text;

namespace Pro.Common
{
    /// <summary>
    /// Splits lines of report files (CSV) and of pasted batch data into their fields.
    /// </summary>
    public class ReadCSV
    {
        /// <summary>
        /// The fields of one CSV line: separated by commas, a field in double quotes may hold commas and "" for a quote.
        /// A blank line or one with an unclosed quote gives null.
        /// </summary>
        public string[] GetReadLine(string line)
        {
            return Split(line, ',');
        }

        /// <summary>
        /// The fields of one line of pasted batch data: tab-separated as copied from a spreadsheet, else read as CSV.
        /// Fields are trimmed; a blank line gives no fields.
        /// </summary>
        public string[] GetBatchLine(string line)
        {
            if (string.IsNullOrWhiteSpace(line))
            {
                return Array.Empty<string>();
            }

            var fields = line.Contains('\t') ? Split(line, '\t') : Split(line, ',');
            return (fields ?? line.Split(',')).Select(f => f.Trim()).ToArray();
        }

        private static string[] Split(string line, char separator)
        {
            if (string.IsNullOrWhiteSpace(line))
            {
                return null;
            }

            var fields = new List<string>();
            var field = new StringBuilder();
            var quoted = false;
            for (var i = 0; i < line.Length; i++)
            {
                var c = line[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < line.Length && line[i + 1] == '"')
                    {
                        field.Append('"');
                        i++;
                    }
                    else if (c == '"')
                    {
                        quoted = false;
                    }
                    else
                    {
                        field.Append(c);
                    }
                }
                else if (c == '"')
                {
                    quoted = true;
                }
                else if (c == separator)
                {
                    fields.Add(field.ToString());
                    field.Clear();
                }
                else
                {
                    field.Append(c);
                }
            }

            if (quoted)
            {
                return null;
            }

            fields.Add(field.ToString());
            return fields.ToArray();
        }
    }
}
