namespace Pro.Common
{
    /// <summary>
    /// The product edition the program runs as (set once at start, see <see cref="ProSystemConfig.ProType"/>).
    /// </summary>
    public enum ProTypeEnum
    {
        None,
        SearchDirector,
        Standard,
        Trial,
        Academic,
        Enterprise,
        Pro786,
        Ralnobex,
        RalnobexLogo,
        VELNEDOR,
        Velririx
    }
}
