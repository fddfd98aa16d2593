namespace Pro.Error
{
    /// <summary>
    /// The helper the plan checks keep beside their ValidResult codes.
    /// </summary>
    public class ValidHelper
    {
    }
}
