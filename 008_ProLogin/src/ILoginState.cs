namespace Pro.Login
{
    /// <summary>
    /// One step of the login sequence; each step reads and updates the shared context.
    /// </summary>
    public interface ILoginState
    {
        /// <summary>
        /// A step may set context.State to the next step and call context.Request to run it.
        /// </summary>
        void Login(LoginContext context);
    }
}
