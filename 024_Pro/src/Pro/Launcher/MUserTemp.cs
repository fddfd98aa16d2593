namespace Pro.Launcher
{
    /// <summary>
    /// A remembered user of the sign-in box: the name (un), the password when the user asked to
    /// keep it (up, else empty) and whether it is the one shown first.
    /// </summary>
    public class MUserTemp
    {
        public string un { get; set; }

        public string up { get; set; }

        public bool IsDefault { get; set; }

        /// <summary>
        /// The name, as the user list shows it.
        /// </summary>
        public override string ToString()
        {
            return un;
        }
    }
}
