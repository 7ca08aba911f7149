/*
 * Holds a villa listing's values as public fields. HaveList starts empty rather than null, so
 * items can be added to it right away.
 */
using System.Collections.Generic;

namespace HouseClient
{
    public class VillaData
    {
        public string BuildeType;
        public string BasementType;
        public string RoomType;
        public float BasementSize;
        public float GardenSize;
        public int CarStoreCount;
        public int CarParkingPlace;
        public List<string> HaveList = new List<string>();
    }
}
