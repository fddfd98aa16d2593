namespace Pro.PromotePlatformBaidu
{
    /// <summary>
    /// 创意延伸的一步（状态模式）：读取并改写共享的 IdeaExtentContext
    /// </summary>
    public interface IIdeaExtent
    {
        void Extent(IdeaExtentContext context);
    }
}
