using System.Net.NetworkInformation;

namespace Pro.Common.Network;

/// <summary>
/// Provides notification of changes to the network.
/// </summary>
public interface INetworkChange
{
    /// <summary>
    /// Occurs when the network address has changed for a network interface.
    /// </summary>
    event NetworkAddressChangedEventHandler NetworkAddressChanged;

    /// <summary>
    /// Occurs when the availability of the network has changed.
    /// </summary>
    event NetworkAvailabilityChangedEventHandler NetworkAvailabilityChanged;
}
