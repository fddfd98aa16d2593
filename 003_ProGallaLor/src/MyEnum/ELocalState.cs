namespace Pro.GallaLor.MyEnum
{
    /// <summary>
    /// 关键词的本地状态：正常，或与同单元的另一关键词重复
    /// </summary>
    public enum ELocalState
    {
        正常 = 0,
        本地重复 = 1
    }
}
