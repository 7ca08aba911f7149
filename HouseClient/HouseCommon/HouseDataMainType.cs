namespace HouseCommon
{
    /// <summary>Main kind of property, as bits of WebSiteUrl.ExpType (a collecting site lists the kinds whose bits it has).</summary>
    public enum HouseDataMainType
    {
        住宅 = 1,
        商铺 = 2,
        写字楼 = 4,
        厂房 = 8,
        仓库 = 16,
        土地 = 32,
        其他 = 64
    }
}
