namespace Pro.ProIdeaSearch.Model
{
    /// <summary>
    /// 搜索到的一条创意：标题、描述、显示网址、所搜关键词与推广位置的评级（5 最好）。
    /// Loading 标出列表末尾“加载中”的占位项。
    /// </summary>
    public class MIdea
    {
        public string IdeaTitle { get; set; }
        public string Description1 { get; set; }
        public string Description2 { get; set; }
        public string ShowUrl { get; set; }
        public string Keyword { get; set; }
        public string Rank { get; set; }
        public bool Loading { get; set; }

        public void Copy(MIdea idea)
        {
            this.IdeaTitle = idea.IdeaTitle;
            this.Description1 = idea.Description1;
            this.Description2 = idea.Description2;
            this.ShowUrl = idea.ShowUrl;
            this.Keyword = idea.Keyword;
            this.Rank = idea.Rank;
            this.Loading = idea.Loading;
        }
    }
}
