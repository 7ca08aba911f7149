namespace HouseClient
{
    /// <summary>Match mode of OpenlabHtmlHelper.TryGetHtmlElement; the callers' spellings are aliases
    /// grouped by what they match (the names do not always say it).</summary>
    public enum TryGetHEByTagEnum
    {
        /// <summary>class equals the value.</summary>
        Class,
        ByClass = Class,
        ByClassAttribute = Class,
        CssClass = Class,
        AttributeClassOnly = Class,
        OnlyCssClassName = Class,
        TagNameAndCssClassName = Class,
        TagNameCssClass = Class,
        byAttributes = Class,
        name_Class = Class,
        ElementIdStartsWith = Class,
        名称 = Class,

        /// <summary>class contains the value.</summary>
        LikeClass,
        TagNameContainsClass = LikeClass,

        /// <summary>class ends with the value.</summary>
        class_ENDWITH,

        /// <summary>id equals the value.</summary>
        ByIdAttribute,
        TagNameId = ByIdAttribute,
        name_All = ByIdAttribute,
        StartTag = ByIdAttribute,

        /// <summary>id or class equals the value.</summary>
        Id属性
    }
}
