/*
 * In-process publish/subscribe: callbacks are registered per message type in a concurrent map of
 * bags, and publishing invokes every callback registered for the message's exact runtime type, so
 * subscribers to a base type or interface are not reached. Subscribing twice registers the
 * callback twice, and ConcurrentBag gives no delivery order.
 */
using System;
using System.Collections.Concurrent;
using Pro.Common.Collections;

namespace Pro.Common.MessageService;

public class MessageService : IMessageService
{
    private readonly ConcurrentDictionary<Type, ConcurrentBag<Action<IMessage>>> _subscribers;

    public MessageService() => _subscribers = new ConcurrentDictionary<Type, ConcurrentBag<Action<IMessage>>>();

    public void SubscribeToMessage<T>(Action<IMessage> callback) where T : IMessage =>
        _subscribers.AddOrUpdate(typeof(T),
            _ => [callback],
            (_, value) =>
            {
                value.Add(callback);
                return value;
            });

    public void PublishMessage(IMessage message)
    {
        if(_subscribers.TryGetValue(message.GetType(), out ConcurrentBag<Action<IMessage>>? callbackActions))
            callbackActions.ForEach(callback => callback.Invoke(message));
    }
}
