namespace HouseClient
{
    public class EldavexAreaExpand
    {
        public string Comerce;
        public string District;
    }
}
