/*
 * Deletes the current house listing on the site. It downloads the manage page, takes the area id
 * from the URL the helper ends up on and the verifyhash value from the page, then requests a
 * delete URL built from these values and reports the item as finished. LoadDeleteParams must run
 * before the delete URL is formatted, because it fills both fields used in the URL.
 */
using System;
using Openlab.Utils.Html;
using HouseCommon.Model;
using HousePostCommon;
using Openlab.Common;

namespace HouseClient
{
    public partial class PostSoufang : HousePostBase
    {
        private const string baseUrl = "http://www.sofang.com/";

        private string _manageUrl 
        {
            get
            {
                return "http://www.sofang.com/index.php?m=house&q=manage";
            }
        }

        /// <summary>
        /// Format slots are area id, listing reference id, a random number and the verify hash.
        /// Sell listings use the sale path and all others use the hire path. Any subtype other than
        /// House throws.
        /// </summary>
        private string _deleteUrl
        {
            get
            {
                if (base.CurData.SubType == HouseDataSubType.House)
                {
                    if (base.CurData.DataType == HouseDataType.Sell)
                    {
                        return "http://{0}.sofang.com/index.php?m=house&q=manage&link=sale&a=delete&houses={1}&nowtime={2}&verify={3}";
                    }
                    else
                    {
                        return "http://{0}.sofang.com/index.php?m=house&q=manage&link=hire&a=delete&houses={1}&nowtime={2}&verify={3}";
                    }
                }
                else
                {
                    throw new Exception(string.Format("Pelmevex.delete no support subtype : '{0}' .", base.CurData.SubType));
                }
            }
        }

        private string _deleteAreaId = string.Empty;
        private string _deleteVerifyhash = string.Empty;

        private void LoadDeleteParams()
        {
            string html = base.PostHelper.DownloadString(_manageUrl);
            CrawlHelper.TrySubString1(base.PostHelper.Url, "://", ".", ref this._deleteAreaId);
            if (string.IsNullOrEmpty(this._deleteAreaId))
            {
                throw new Exception("Pelmevex.LoadDeleteParams.get._deleteAreaId error.");
            }

            this._deleteVerifyhash = HouseHelper.Instance.GetValueByParamName(html,"verifyhash",string.Empty);
            if (string.IsNullOrEmpty(this._deleteVerifyhash))
            {
                throw new Exception("Pelmevex.LoadDeleteParams.get._deleteVerifyhash error.");
            }
        }

        protected override void DeleteHouseData()
        {
            LoadDeleteParams();
            // The nowtime slot gets a random number from 0 to 999999, and the response body is
            // discarded.
            this.PostHelper.DownloadString(string.Format(_deleteUrl,this._deleteAreaId,CurDataRefId,_ran.Next(1000000),_deleteVerifyhash));
            // Success is reported whenever the delete request returns without throwing.
            this.ItemPostStop(new HousePostStatus(true, string.Empty));
        }

    }
}
