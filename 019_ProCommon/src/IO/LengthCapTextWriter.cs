/*
 * Wraps another TextWriter and forwards every overridden call to it, cutting strings to a maximum
 * length on the way. Only the string overloads of Write, WriteLine, WriteAsync and WriteLineAsync
 * pass through Truncate. The char and char-array overloads forward unchanged, so text written
 * through them is never shortened. NewLine, Encoding, Flush and Close all come from the wrapped
 * writer.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace Pro.Common.IO;

public class LengthCapTextWriter : TextWriter
{
    /// <summary>
    /// Every forwarded call goes to this writer, which keeps its own newline and encoding.
    /// </summary>
    private readonly TextWriter _decoratedWriter;

    /// <summary>
    /// Must not be negative, or the range slice in Truncate throws.
    /// </summary>
    private readonly int _maximumMessageLength;

    /// <summary cref="Console.Out"/>
    /// <param name="decoratedWriter">TextWriter to wrap and send messages to</param>
    /// <param name="maximumMessageLength">Messages exceeding this length will be shortened to this amount of characters</param>
    public LengthCapTextWriter(TextWriter decoratedWriter, int maximumMessageLength = 1000)
    {
        _decoratedWriter = decoratedWriter;
        _maximumMessageLength = maximumMessageLength;
    }

    public override string? NewLine
    {
        get => _decoratedWriter.NewLine;
        // The null-forgiving operator passes a null value through to the wrapped writer as is.
        set => _decoratedWriter.NewLine = value!;
    }

    public override Encoding Encoding => _decoratedWriter.Encoding;

    public override void Write(char value) => _decoratedWriter.Write(value);

    public override void Write(string? value) => _decoratedWriter.Write(Truncate(value));

    public override void Write(char[] buffer, int index, int count) => _decoratedWriter.Write(buffer, index, count);

    public override void WriteLine() => _decoratedWriter.WriteLine();

    public override void WriteLine(char value) => _decoratedWriter.WriteLine(value);

    public override void WriteLine(string? value) => _decoratedWriter.WriteLine(Truncate(value));

    public override void WriteLine(char[] buffer, int index, int count) => _decoratedWriter.WriteLine(buffer, index, count);

    public override Task WriteAsync(char value) => _decoratedWriter.WriteAsync(value);

    public override Task WriteAsync(string? value) => _decoratedWriter.WriteAsync(Truncate(value));

    public override Task WriteAsync(char[] buffer, int index, int count) => _decoratedWriter.WriteAsync(buffer, index, count);

    public override Task WriteLineAsync() => _decoratedWriter.WriteLineAsync();

    public override Task WriteLineAsync(char value) => _decoratedWriter.WriteLineAsync(value);

    public override Task WriteLineAsync(string? value) => _decoratedWriter.WriteLineAsync(Truncate(value));

    public override Task WriteLineAsync(char[] buffer, int index, int count) => _decoratedWriter.WriteLineAsync(buffer, index, count);

    public override void Flush() => _decoratedWriter.Flush();

    public override Task FlushAsync() => _decoratedWriter.FlushAsync();

    public override void Close() => _decoratedWriter.Close();

    /// <summary>
    /// Keeps the first cap characters, so with the default of 1000 a 1500-character string becomes
    /// 1000 characters. A 10-character string comes back whole, and null stays null.
    /// </summary>
    private string? Truncate(string? value) => value?[..Math.Min(_maximumMessageLength, value.Length)];
}
