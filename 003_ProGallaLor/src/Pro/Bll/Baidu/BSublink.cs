namespace Pro.Bll.Baidu
{
    /// <summary>
    /// This piece declares no members; the class's members stand in its other part (018, Pro/Bll/Baidu).
    /// </summary>
    public partial class BSublink
    {
    }
}
