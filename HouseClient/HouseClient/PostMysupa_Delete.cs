/*
 * Removes a posted listing by posting the form to the delete address for its sell or rent type,
 * with CurDataRefId filled into the {0} placeholder, and then always ends the item as a success.
 */
using Openlab.Utils.Html;
using Openlab.Utils.Crawl;

using HousePostCommon.Common;
using HousePostCommon.Helper;
using Newtonsoft.Json.Linq;

namespace HouseClient
{
    public partial class PostMysupa
    {
        /// <summary>
        /// Sell items use salesType=S and every other type uses salesType=R; {0} takes the
        /// listing's reference id.
        /// </summary>
        private string _deleteUrl
        {
            get
            {
                if (CurData.DataType == HouseDataType.Sell)
                {//出售项目
                    return "http://admin.mysupa.com/propertyNewManage/deletePropJournal.do?salesType=S&status=0&journalId={0}";
                }
                else
                {//租赁项目
                    return "http://admin.mysupa.com/propertyNewManage/deletePropJournal.do?salesType=R&status=0&journalId={0}";
                }
            }
        }

        protected override void DeleteHouseData()
        {
            string body = string.Empty;
            PostHelper.PostForm(string.Format(_deleteUrl, this.CurDataRefId), this.curPage, ref body);

            ItemPostStop(new HousePostStatus(true, string.Empty));
        }
    }
}
