using System.Text.Json.Serialization;

namespace Pro.Common.OAuth.Authenticator;

/// <summary>
/// Token endpoint response body; every field is optional, so missing JSON properties deserialize as
/// null.
/// </summary>
public class OAuth2AuthorizationDataReceived
{
    /// <summary>
    /// ID token
    /// </summary>
    [JsonPropertyName("id_token")]
    public string? IdToken { get; set; }

    /// <summary>
    /// The most important thing: Access token
    /// </summary>
    [JsonPropertyName("access_token")]
    public string? AccessToken { get; set; }

    /// <summary>
    /// "Expires in" in seconds
    /// </summary>
    [JsonPropertyName("expires_in")]
    public int? ExpiresIn { get; set; }

    /// <summary>
    /// Token type
    /// </summary>
    [JsonPropertyName("token_type")]
    public string? TokenType { get; set; }

    /// <summary>
    /// Refresh token
    /// </summary>
    [JsonPropertyName("refresh_token")]
    public string? RefreshToken { get; set; }

    /// <summary>
    /// Current scopes of access token
    /// </summary>
    [JsonPropertyName("scope")]
    public string? Scope { get; set; }
}
