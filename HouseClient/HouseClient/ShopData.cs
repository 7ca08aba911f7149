/*
 * Plain holder for a shop listing's type, shop type and two string lists; both lists start empty
 * rather than null.
 */
using System.Collections.Generic;

namespace HouseClient
{
    public class ShopData
    {
        public string Type;
        public string ShopType;
        public List<string> BaseService = new List<string>();
        public List<string> AimOperastion = new List<string>();
    }
}
