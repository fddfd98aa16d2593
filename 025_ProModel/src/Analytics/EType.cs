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
        Remove,
        添加,
        修改,
        通过插件设置调价关键词
    }
}
