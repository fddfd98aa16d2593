namespace Pro.Model.Analytics
{
    /// <summary>
    /// What a usage event of the bidding screens did.
    /// </summary>
    public enum EType
    {
        add,
        cancel,
        AddTask,
        Remove
    }
}
