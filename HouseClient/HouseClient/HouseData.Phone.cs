/*
 * Downloads a listing's phone-number image, passing CurrentUrl to GetImage, and reads it with
 * ParseImageToPhone using cdsFile. The image is disposed once it has been read. If the image is
 * null or anything throws, CustomerTel keeps its old value, and an exception is only logged.
 */
using System;
using System.Drawing;
using HouseClient.WebInfoExtracter;

namespace HouseClient
{
    public partial class HouseData
    {
        /// <summary>Downloads the phone-number image of a listing and reads it into CustomerData.CustomerTel.</summary>
        protected void GetPhone(string cdsFile, HousePostData http, string imageUrl, int index)
        {
            try
            {
                using (Image image = http.GetImage(imageUrl, CurrentUrl))
                {
                    if (image != null)
                    {
                        CustomerData.CustomerTel = ParseImageToPhone.Read(cdsFile, image);
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.Error("GetPhone " + imageUrl, ex);
            }
        }
    }
}
