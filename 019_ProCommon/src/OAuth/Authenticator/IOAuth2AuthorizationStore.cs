namespace Pro.Common.OAuth.Authenticator;

/// <summary>
/// Persists OAuth2 authorization data.
/// </summary>
public interface IOAuth2AuthorizationStore
{
    /// <summary>
    /// Emits whenever the authorization state changes.
    /// </summary>
    IObservable<bool> IsAuthorized { get; }

    /// <summary>
    /// Returns the stored authorization data.
    /// </summary>
    OAuth2AuthorizationDataStored GetAuthorization();

    void StoreAuthorization(OAuth2AuthorizationDataStored data);

    /// <summary>
    /// Removes the stored authorization, which signs the user out.
    /// </summary>
    void ClearAuthorization();

    Task RefreshAuthorization();

    /// <summary>
    /// Returns whether the refresh of the authorization should be override to always false. When set to true the refresh should be handled within OAuth2Authenticator class.
    /// </summary>
    bool OverrideOAuthRefresh();
}
