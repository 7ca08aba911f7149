namespace HousePost.Model
{
    /// <summary>What a posting site object is doing (HousePostBase.PostStatus).</summary>
    public enum PostStatus
    {
        空闲,
        登录,
        发布,
        删除,
        刷新
    }
}
