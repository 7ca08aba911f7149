namespace HouseClient
{
    /// <summary>How one posting item ended.</summary>
    public class HousePostStatus
    {
        public bool Success;

        /// <summary>The listing's URL; a delete or refresh puts its message here (删除成功), a failure its reason.</summary>
        public string Url;

        /// <summary>The site's id of the listing (later CurDataRefId).</summary>
        public string Id;

        public HousePostStatus(bool ok, string message)
        {
            Success = ok;
            Url = message;
        }

        public static HousePostStatus Create(bool ok, string url, string id)
        {
            HousePostStatus status = new HousePostStatus(ok, url);
            status.Id = id;
            return status;
        }
    }
}
