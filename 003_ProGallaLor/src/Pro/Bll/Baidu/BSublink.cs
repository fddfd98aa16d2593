namespace Pro.Bll.Baidu
{
    /// <summary>
    /// This class has no members. It declares nothing that callers can use.
    /// </summary>
    public class BSublink
    {
    }
}
