/*
 * Declares an internet availability check, and a second check that also shows a prompt.
 */
namespace Pro.Common.Utility;

public interface IInternetAccess {
    public bool IsInternetAvailable();

    public bool CheckIfInternetAvailableThenShowPrompt();
}
