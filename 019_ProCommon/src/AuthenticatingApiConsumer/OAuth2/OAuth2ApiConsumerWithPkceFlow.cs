/*
 * Adds PKCE to the base OAuth2 consumer. Building the login URL creates a random verifier when
 * none is held and puts its SHA-256 challenge in the query. The later code trade takes that
 * verifier and clears it, so each verifier is sent once. Both hand-offs on the shared field go
 * through Interlocked, so overlapping calls on other threads see either the old verifier or null.
 */
using System.Security.Cryptography;
using System.Text;
using Pro.Common.HTTP;
using Pro.Common.Logging;
using Pro.Common.OAuth.Authenticator;
using Pro.Common.Time;

namespace Pro.Common.AuthenticatingApiConsumer.OAuth2;

public class OAuth2ApiConsumerWithPkceFlow : OAuth2ApiConsumerBase
{
    private readonly RandomNumberGenerator _randomNumberGenerator = RandomNumberGenerator.Create();
    private readonly ILogger _logger;
    /// <summary>
    /// Set when the login URL is built and cleared by the next code trade. Null between those two
    /// steps.
    /// </summary>
    private string? _codeVerifier;

    public OAuth2ApiConsumerWithPkceFlow(ILogger logger,
        IRestClientFactory restClientFactory, IOAuth2AuthorizationStore authorizationStore,
        ICurrentTimeOffset currentTime,
        IOAuth2ClientInfoProvider clientInfoProvider,
        Uri communicationBaseUrl, Uri authorizationBaseUrl, string authorizePath, string getTokenPath,
        string authorizeCallbackUrl,
        string? subscriptionKey = null, string? scope = null)
        : base(logger, restClientFactory, authorizationStore, currentTime, clientInfoProvider, communicationBaseUrl,
            authorizationBaseUrl, authorizePath, getTokenPath, authorizeCallbackUrl, subscriptionKey, scope)
    {
        _logger = logger;
    }

    protected override IEnumerable<KeyValuePair<string, string>> GetAuthorizationCodeTradeParameters()
    {
        // Taking the verifier leaves null behind, so a second trade without a new login URL sends
        // an empty code_verifier.
        var codeVerifier = Interlocked.Exchange(ref _codeVerifier, null);
        return [new KeyValuePair<string, string>("code_verifier", codeVerifier ?? string.Empty)];
    }

    protected override void AddAuthorizationBeginQueryParameters(IDictionary<string, string> parameters)
    {
        // Keeps the earlier verifier if one is already held, and logs a warning. The challenge
        // below is computed from the stored field, so it always matches what the trade will send.
        if (Interlocked.CompareExchange(ref _codeVerifier, CreateCodeVerifier(), null) != null)
        {
            _logger.Warning("[{0}] Code verifier was already set. This is unexpected and may indicate that we were somehow able to request authorization twice", nameof(OAuth2ApiConsumerWithPkceFlow));
        }

        var codeChallenge = GetCodeChallenge(_codeVerifier);
        parameters["code_challenge"] = codeChallenge;
        parameters["code_challenge_method"] = "S256";
    }

    private string CreateCodeVerifier()
    {
        // 32 random bytes encode to 44 Base64 characters with one '=' pad, giving a 43-character
        // verifier once the pad is stripped.
        byte[] buffer = new byte[32];
        _randomNumberGenerator.GetBytes(buffer);

        return ConvertToSanitizedBase64String(buffer);
    }

    private static string GetCodeChallenge(string verifier)
    {
        return ConvertToSanitizedBase64String(
            SHA256.HashData(Encoding.UTF8.GetBytes(verifier))
        );
    }

    /// <summary>
    /// Turns Base64 into its URL-safe form: '+' becomes '-', '/' becomes '_', and padding is
    /// removed. Example: "ab+/==" becomes "ab-_".
    /// </summary>
    private static string ConvertToSanitizedBase64String(byte[] bytes)
    {
        return Convert.ToBase64String(bytes)
            .Replace("+", "-")
            .Replace("/", "_")
            .Replace("=", "");
    }

    /// <summary>
    /// Disposes the random number generator, then lets the base dispose its own resources.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            _randomNumberGenerator.Dispose();
        }

        base.Dispose(disposing);
    }
}
