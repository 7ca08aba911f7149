using System.Collections.Generic;

namespace HouseClient
{
    /// <summary>A file part of a multipart upload: the image (null = empty file part) and the text fields
    /// sent with it.</summary>
    public class FileTextField : TextField
    {
        public FileTextField(Dictionary<string, string> extraFields, HouseImage img, string fieldName, string contentType)
            : base(fieldName, img == null ? string.Empty : img.LocalImage)
        {
            ExtraFields = extraFields;
            Image = img;
            ContentType = contentType;
        }

        public Dictionary<string, string> ExtraFields { get; private set; }
        public HouseImage Image { get; private set; }
        public string ContentType { get; private set; }
    }
}
