namespace MelriRio
{
    /// <summary>
    /// A notice with no arguments.
    /// </summary>
    public delegate void IsNullDelegate();
}
