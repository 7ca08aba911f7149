using System.Text.RegularExpressions;

namespace HouseClient
{
    /// <summary>The unit's floor (ProFloor) and the building's floor count (FloorNum).</summary>
    public class HouseFloor
    {
        public int ProFloor;
        public int FloorNum;

        /// <summary>
        /// Reads a floor text: "5/18", "5/18层", "第5层(共18层)", "--/17层", "中层(共18层)" or a bare "5", also inside a
        /// longer text ("普通住宅　精装修　南　5/18层"). Parts not found stay 0.
        /// </summary>
        public static HouseFloor Create1(string s)
        {
            HouseFloor floor = new HouseFloor();
            s = (s ?? string.Empty).Replace('（', '(').Replace('）', ')').Replace('／', '/');
            Match m = Regex.Match(s, @"(-?\d+)\s*/\s*(\d+)");
            if (m.Success)
            {
                floor.ProFloor = int.Parse(m.Groups[1].Value);
                floor.FloorNum = int.Parse(m.Groups[2].Value);
                return floor;
            }
            m = Regex.Match(s, @"(?:共|/)\s*(\d+)");
            if (m.Success)
            {
                floor.FloorNum = int.Parse(m.Groups[1].Value);
            }
            m = Regex.Match(s, @"第\s*(-?\d+)|^\s*(-?\d+)\s*层?\s*$");
            if (m.Success)
            {
                floor.ProFloor = int.Parse(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value);
            }
            return floor;
        }

        public override string ToString()
        {
            return ProFloor + "/" + FloorNum;
        }
    }
}
