namespace Pro.BidShenma.Client.Resource
{
    /// <summary>
    /// 关键词竞价文件夹操作的提示文字（操作日志与错误日志的片段，拼接为“前缀 + 名称 + 后缀”）。
    /// </summary>
    public static class BidKeywordTips
    {
        public static string BidKeyword_Folder_New => "】";
        public static string BidKeyword_Folder_Edit => "修改文件夹【";
        public static string BidKeyword_Folder_Lock_Edit_1 => "将";
        public static string BidKeyword_Folder_Lock_Edit_2 => "个关键词设置到文件夹【";
        public static string BidKeyword_Rule_SetNew => "，并设置了新的竞价规则";
        public static string BidKeyword_Folder_Delete => "删除文件夹";
        public static string BidKeyword_Folder_DeleteSucceed => "删除文件夹成功：";
        public static string BidKeyword_Folder_DeleteErro => "删除文件夹失败：";
        public static string BidKeyword_Folder_DelNotExist => "要删除的文件夹不存在：";
        public static string BidKeyword_Folder_Folder => "个文件夹";
        public static string BidKeyword_Folder_LoadingTreeErro => "加载文件夹列表出错";
        public static string BidKeyword_BidFolder_DeleteSucceel => "成功移出文件夹【";
        public static string BidKeyword_BidFolder_Folder => "个关键词";
        public static string BidKeyword_Folder_Lock_Move_1 => "移动";
        public static string BidKeyword_Folder_Lock_Move_2 => "个关键词到文件夹【";
        public static string BidKeyword_Folder_Move_2 => "，并使用文件夹的竞价规则";
    }
}
