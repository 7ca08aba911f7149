using System.Net;
using Openlab.Utils.Html;

namespace HouseClient
{
    public static class HouseDataHelper
    {
        /// <summary>A picture from an img element: src (entities decoded) as Image, alt or else title as Title.</summary>
        public static HouseImage GetHouseImageByImageHE(HtmlElement img)
        {
            if (img == null)
            {
                return null;
            }
            HouseImage image = new HouseImage();
            image.Image = WebUtility.HtmlDecode(img.GetAttributeString("src", string.Empty));
            string title = img.GetAttributeString("alt", string.Empty);
            image.Title = WebUtility.HtmlDecode(title.Length > 0 ? title : img.GetAttributeString("title", string.Empty));
            return image;
        }
    }
}
