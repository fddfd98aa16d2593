/*
 * Joins a Producer and a Consumer through one bounded channel and shares a single cancellation
 * token between them. StartConsuming must be called before ProduceAsync, because any item produced
 * earlier is silently discarded.
 */
using System.Threading.Channels;

namespace Pro.Common.DataFlow;

public class ProducerConsumer<TData>
{
    private readonly Channel<TData> _channel;
    private readonly Producer<TData> _producer;
    private readonly Consumer<TData> _consumer;
    private readonly CancellationToken _token;
    private bool _hasStarted;

    public ProducerConsumer(
        IDataProcessor<TData> dataProcessor,
        int dataCapacity = int.MaxValue,
        CancellationToken token = default)
    {
        // At the default capacity of int.MaxValue, writes effectively never wait. With a smaller
        // capacity, ProduceAsync waits while the channel is full.
        _channel = Channel.CreateBounded<TData>(dataCapacity);
        _producer = new Producer<TData>(_channel.Writer);
        _consumer = new Consumer<TData>(_channel.Reader, dataProcessor);
        _token = token;
    }

    public Task StartConsuming()
    {
        if (_hasStarted)
        {
            // A repeat call does not return the running consumer task, so only the first caller
            // can observe its completion or faults.
            return Task.CompletedTask;
        }

        _hasStarted = true;
        return _consumer.ConsumeAsync(_token);
    }

    public async Task ProduceAsync(TData data)
    {
        if (!_hasStarted)
        {
            // Items produced before consumption has started are dropped without an error.
            return;
        }

        await _producer.ProduceAsync(data, _token);
    }
}
