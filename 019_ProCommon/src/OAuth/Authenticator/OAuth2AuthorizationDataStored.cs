/*
 * Persisted token set; a null ExpirationDate counts as expired.
 */
namespace Pro.Common.OAuth.Authenticator;
using System;

public record OAuth2AuthorizationDataStored
(
    string AccessToken,
    string RefreshToken,
    DateTimeOffset? ExpirationDate
);
