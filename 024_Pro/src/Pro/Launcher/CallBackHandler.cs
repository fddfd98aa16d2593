namespace Pro.Common.EventHandler
{
    /// <summary>
    /// A callback that takes a value and answers with a number (0 = done), as the launcher's
    /// sign-in hands over the user's id (UpdateUserIndexHandler) and the accounts whose databases
    /// must be prepared (UpdateDBHandler).
    /// </summary>
    public delegate int CallBackHandler(object value);
}
