using System;
using System.Drawing;
using System.IO;

namespace HouseClient
{
    public class ImageDeal
    {
        /// <summary>The picture in the file, read without keeping the file open; null when it is missing or no picture.</summary>
        public static Image GetImageFromFile(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return null;
            }
            try
            {
                using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(path)))
                using (Image image = Image.FromStream(stream))
                {
                    return new Bitmap(image);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
