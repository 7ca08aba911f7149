namespace HouseClient
{
    /// <summary>The owner or contact of a listing.</summary>
    public class CustomerData
    {
        public string Customer;
        public string CustomerTel;
        public string CustomerTelImgUrl;
        public string CKey;
        public string HouseAddress;
        public string Remark;
    }
}
