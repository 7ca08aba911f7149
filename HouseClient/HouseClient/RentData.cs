using System.Collections.Generic;

namespace HouseClient
{
    /// <summary>The rent part of a listing (also holds the fittings, HouseHave, for every kind of listing).</summary>
    public class RentData
    {
        public List<string> HouseHave = new List<string>();
        /// <summary>Gender limit of a shared room.</summary>
        public string Restrict;
        public string Room;
        public string YjhTitle;
        public string Orientation;
        public HousePayment Payment = new HousePayment();
        public RentType RentType;

        public string HouseHaveString
        {
            get { return HouseHave == null ? string.Empty : string.Join(",", HouseHave.ToArray()); }
        }

        /// <summary>整租 or 合租, as the sites label the rent kinds.</summary>
        public string RentTypeString
        {
            get { return RentType == RentType.Shared ? "合租" : "整租"; }
        }
    }
}
