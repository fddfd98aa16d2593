// Stand-in for the LumenWorks fast CSV reader as the program names it (namespace CsvReader): the reader calls the program
// makes; the parsing itself is handed to the CsvHelper package.
using System;
using System.IO;
using System.Linq;

namespace CsvReader
{
    /// <summary>Reads records one by one; a record whose field count differs from the header's is reported as a parse error.</summary>
    internal sealed class CsvCore : IDisposable
    {
        private readonly CsvHelper.CsvReader _reader;
        private string[] _record = new string[0];

        public CsvCore(TextReader reader, bool hasHeaders, char delimiter)
        {
            _reader = CsvHelper.CsvReader.Create(reader, new CsvHelper.CsvReaderOptions
            {
                HasHeader = hasHeaders,
                Separator = delimiter,
                FieldCountMismatch = CsvHelper.CsvFieldCountHandling.Allow,
            }, false);
            Headers = hasHeaders ? _reader.Headers.ToArray() : null;
            FieldCount = Headers?.Length ?? -1;
        }

        public string[] Headers { get; }

        public int FieldCount { get; private set; }

        public string[] Record => _record;

        /// <summary>Reads the next record; onError decides, per bad record, whether to skip it (true) or stop with the error (false).</summary>
        public bool Read(Func<Exception, bool> onError)
        {
            while (true)
            {
                try
                {
                    if (!_reader.Read()) return false;
                }
                catch (Exception ex)
                {
                    if (!onError(ex)) throw;
                    continue;
                }
                var fields = new string[_reader.FieldCount];
                for (int i = 0; i < fields.Length; i++) fields[i] = _reader.GetString(i);
                if (FieldCount < 0) FieldCount = fields.Length;
                if (fields.Length != FieldCount)
                {
                    var ex = new InvalidDataException($"record {_reader.RowNumber} has {fields.Length} fields, {FieldCount} expected");
                    if (!onError(ex)) throw ex;
                    continue;
                }
                _record = fields;
                return true;
            }
        }

        public void Dispose() => _reader.Dispose();
    }

    public enum ParseErrorAction { RaiseEvent, AdvanceToNextLine, ThrowException }

    public class CsvReader : IDisposable
    {
        private readonly CsvCore _core;

        public CsvReader(TextReader reader, bool hasHeaders, char delimiter = ',')
        {
            _core = new CsvCore(reader, hasHeaders, delimiter);
        }

        public ParseErrorAction DefaultParseErrorAction { get; set; } = ParseErrorAction.ThrowException;

        public event EventHandler<Events.ParseErrorEventArgs> ParseError;

        public int FieldCount => _core.FieldCount;

        public string[] GetFieldHeaders() => _core.Headers ?? new string[0];

        public bool ReadNextRecord() => _core.Read(ex =>
        {
            var action = DefaultParseErrorAction;
            if (action == ParseErrorAction.RaiseEvent)
            {
                var args = new Events.ParseErrorEventArgs(ex, action);
                ParseError?.Invoke(this, args);
                action = args.Action;
            }
            return action == ParseErrorAction.AdvanceToNextLine;
        });

        public void CopyCurrentRecordTo(string[] array) => Array.Copy(_core.Record, array, Math.Min(array.Length, _core.Record.Length));

        public void Dispose() => _core.Dispose();
    }
}

namespace CsvReader.Events
{
    public class ParseErrorEventArgs : EventArgs
    {
        public ParseErrorEventArgs(Exception error, ParseErrorAction action)
        {
            Error = error;
            Action = action;
        }

        public Exception Error { get; }
        public ParseErrorAction Action { get; set; }
    }
}
