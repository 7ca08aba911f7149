/*
 * Enums describing a watermark item: its kind, text direction, text source and placement.
 */
namespace HouseClientHelper
{
    /// <summary>文字对齐方式</summary>
    public enum TextAlign { Horizontal, Vertical }

    /// <summary>水印类型</summary>
    public enum WaterItemType { Text, Image, Background }

    /// <summary>对齐方式</summary>
    public enum AlignType
    {
        /// <summary>
        /// Unnumbered, so values run from Left_Top at 0 to Center at 6.
        /// </summary>
        Left_Top,
        Right_Top,
        Left_Bottom,
        Right_Bottom,
        Horizontal_Center,
        Vertical_Center,
        Center,
    }

    /// <summary>水印文字内容</summary>
    public enum TextType { Custom, Mobile, Company }

}
