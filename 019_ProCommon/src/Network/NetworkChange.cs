/*
 * Wraps the static System.Net.NetworkInformation.NetworkChange events behind an instance
 * interface, so handlers attached through any instance go straight onto the framework's
 * process-wide events, and removing one needs an equal delegate.
 */
using System.Net.NetworkInformation;

namespace Pro.Common.Network;

public class NetworkChange : INetworkChange
{
    public event NetworkAvailabilityChangedEventHandler? NetworkAvailabilityChanged
    {
        add => System.Net.NetworkInformation.NetworkChange.NetworkAvailabilityChanged += value;
        remove => System.Net.NetworkInformation.NetworkChange.NetworkAvailabilityChanged -= value;
    }

    public event NetworkAddressChangedEventHandler? NetworkAddressChanged
    {
        add => System.Net.NetworkInformation.NetworkChange.NetworkAddressChanged += value;
        remove => System.Net.NetworkInformation.NetworkChange.NetworkAddressChanged -= value;
    }
}
