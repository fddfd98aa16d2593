/*
 * Drains a channel on a thread-pool task and hands each item in turn to the processor. It stops
 * when the channel is completed and empty, or when the token is cancelled. Cancellation ends the
 * task quietly.
 */
using System.Threading.Channels;

namespace Pro.Common.DataFlow;

public class Consumer<TData>
{
    private readonly ChannelReader<TData> _reader;
    private readonly IDataProcessor<TData> _dataProcessor;

    public Consumer(ChannelReader<TData> reader, IDataProcessor<TData> dataProcessor)
    {
        _reader = reader;
        _dataProcessor = dataProcessor;
    }

    public Task ConsumeAsync(CancellationToken token)
    {
        return Task.Run(() => DoConsume(token), token);
    }

    private async Task DoConsume(CancellationToken token)
    {
        try
        {
            // This returns false once the writer has completed and the channel is empty, and that
            // ends the loop normally.
            while (await _reader.WaitToReadAsync(token))
            {
                var data = await _reader.ReadAsync(token);
                // An item read at the moment of cancellation is dropped instead of processed.
                if (token.IsCancellationRequested)
                {
                    return;
                }

                // Exceptions from the processor are not caught, so they fault the returned task
                // and stop consumption.
                _dataProcessor.Process(data);
            }
        }
        catch (OperationCanceledException)
        {
        }
    }
}
