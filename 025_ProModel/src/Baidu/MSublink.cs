namespace Pro.Model.Baidu
{
    /// <summary>
    /// A Baidu sublink of the desktop program: the sublink model of the account check (same
    /// columns, Description1..5 and DescriptionUrl1..5 among them).
    /// </summary>
    public class MSublink : Pro.GallaLor.DalModel.Baidu.MSublink
    {
    }

    /// <summary>
    /// Sublink columns the desktop program writes into SQL by their names.
    /// </summary>
    public enum ESublink
    {
        Description1, Description2, Description3, Description4, Description5,
        DescriptionUrl1, DescriptionUrl2, DescriptionUrl3, DescriptionUrl4, DescriptionUrl5
    }
}
