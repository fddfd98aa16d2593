namespace Pro.BidQH360.Client.Common
{
    /// <summary>
    /// 筛选模板界面（MySearchTemplate）的提示文字。
    /// </summary>
    public static class UIStrings
    {
        public const string TemplateName0 = "模板名称不能为空！";
        public const string TemplateName1 = "模板名称不能超过30个字符，中文占两个字符！";
        public const string TemplateName2 = "默认模板不能编辑名字！";
        public const string UpdateTemplateError = "更新模板名字出错";
        public const string SearXX = "微模板最多只能设置10个！请先删除其它微模板！";
        public const string SearXXX = "最多只能配置10个参数条件！";
        public const string AddMySearch = "添加参数控件到UI出错";
        public const string Deleat = "删除出错";
    }
}
