using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Xml;

namespace HouseClient

{
	public class ResourceManager
    {
        static Assembly _ourAssembly = System.Reflection.Assembly.GetExecutingAssembly();
        const string _ourNamespace = "HouseResource.Resource";

        /// <summary>
        /// If the fileName is "file.txt", the absolute name will be
        /// "HouseResource.Resource.file.txt".
        /// </summary>
        /// <returns>null if the file does not exist</returns>
        public static Stream GetResourceStream(string fileName)
        {
            try
            {
                string absoluteResourceName = _ourNamespace + "." + fileName;
                // Manifest resource names are case-sensitive; an unknown name returns null rather
                // than throwing.
                return _ourAssembly.GetManifestResourceStream(absoluteResourceName);                
            }
            catch
            {
                return null;
            }
        }

        public static string GetString(string fileName)
        {
            try
            {
                string retValue = null;
                // A missing resource yields a null stream, so reading Length throws and the catch
                // returns null.
                using (Stream readStream = GetResourceStream(fileName))
                {
                    byte[] readData = new byte[readStream.Length];
                    readStream.Read(readData, 0, readData.Length);
                    retValue = System.Text.Encoding.UTF8.GetString(readData);
                }
                return retValue;
            }
            catch
            {
                return null;
            }
        }

        public static Image GetImage(string fileName)
        {
            try
            {
                // Image.FromStream needs its stream to stay open for as long as the image is used,
                // so this stream is not closed here.
                Stream readStream = GetResourceStream(fileName);
                Image retValue = null;
                if (readStream != null)
                    retValue = Image.FromStream(readStream); 
                // Callers never get null: a missing or unreadable picture becomes a 1x1 bitmap.
                if (retValue == null)
                    retValue = new Bitmap(1, 1);
                return retValue;
            }
            catch
            {
                return new Bitmap(1, 1);
            }
        }

        public static XmlDocument GetXmlDocument(string fileName)
        {
            try
            {
                XmlDocument retValue = null;
                Stream readStream = GetResourceStream(fileName);
                // A missing resource returns null rather than an empty document.
                if (readStream != null)
                {
                    retValue = new XmlDocument();
                    retValue.Load(readStream);
                    readStream.Close();
                }
                return retValue;
            }
            catch
            {
                return null;
            }
        }
    
        private static System.Drawing.Icon _Icon = null;
        public static System.Drawing.Icon Icon
        {
            get
            {
                // The icon is loaded once and cached; if loading fails, _Icon stays null and the
                // next access tries again.
                if (_Icon == null)
                {
                    try
                    {
                        using (Stream readStream = GetResourceStream("Images.House.ico"))
                        {
                        _Icon = 
                            System.Drawing.Icon.FromHandle(
                            new System.Drawing.Bitmap(readStream).GetHicon());
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                return _Icon;
            }
        }
    }
}
