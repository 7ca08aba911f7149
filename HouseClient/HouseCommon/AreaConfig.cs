using System;
using System.IO;

namespace HouseCommon
{
    /// <summary>The districts of each city, from Data/CityAreas.txt (city, tab, districts separated by commas).</summary>
    public class AreaConfig
    {
        /// <summary>The districts of the city; null for a city the file does not know.</summary>
        public static string[] GetAreaList(string city)
        {
            string file = HouseClient.AppDataHelper.GetProgramFile("CityAreas.txt");
            if (string.IsNullOrEmpty(city) || !File.Exists(file))
            {
                return null;
            }
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split('\t');
                if (parts.Length == 2 && parts[0] == city)
                {
                    return parts[1].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                }
            }
            return null;
        }
    }
}
