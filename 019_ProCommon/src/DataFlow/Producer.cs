/*
 * Writes single items into a channel. Cancellation is swallowed, and any other failure is rethrown
 * wrapped in an AggregateException.
 */
using System.Threading.Channels;

namespace Pro.Common.DataFlow;

public class Producer<TData>
{
    private readonly ChannelWriter<TData> _writer;

    public Producer(ChannelWriter<TData> writer)
    {
        _writer = writer;
    }

    public async Task ProduceAsync(TData data, CancellationToken token)
    {
        try
        {
            // When the bounded channel is full, this waits until space frees up or the token is
            // cancelled.
            await _writer.WriteAsync(data, token);
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception ex)
        {
            throw new AggregateException(ex);
        }
    }
}
