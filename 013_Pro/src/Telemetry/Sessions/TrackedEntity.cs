namespace Telemetry.Sessions
{
    /// <summary>
    /// There is no zero member, so a default value matches neither Conv nor Customer.
    /// </summary>
    internal enum TrackedEntity
    {
        Conv = 1,

        Customer = 2,

        Keyword = 3,

        LandingPage = 4
    }
}
