/*
 * Declares a contract for receiving an updated container id string.
 */
namespace Pro.Common.Components;

public interface ICanReceiveMediaContainerIdUpdates
{
    void UpdateContainerId(string containerId);
}
