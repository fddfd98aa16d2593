/*
 * Exposes an authorization state and a flag, and lets callers drop authorization.
 */
namespace Pro.Common.OAuth;

public interface IConsumer
{
    CredentialState AuthorizationState { get; }

    bool IsAuthorized { get; }

    void Deauthorize();
}
