/*
 * Reports internet availability both as an on-demand bool and as an observable of changes.
 */
namespace Pro.Common.Internet;

public interface IInternetAccessCheck
{
    bool Available();

    IObservable<bool> WhenIsAvailableChanged { get; }
}
