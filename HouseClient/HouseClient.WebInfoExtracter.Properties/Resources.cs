using System;
using HouseClient;

namespace HouseClient.WebInfoExtracter.Properties
{
    /// <summary>The background images of the personal listings page (Data/Images), as addresses for its CSS.</summary>
    public class Resources
    {
        public static string filter_Path = Image("filter.png");
        public static string list_searchbar_bg3_Path = Image("list_searchbar_bg3.png");
        public static string filter_bg_5x150_Path = Image("filter_bg_5x150.png");

        private static string Image(string name)
        {
            return new Uri(AppDataHelper.GetProgramFile(System.IO.Path.Combine("Images", name))).AbsoluteUri;
        }
    }
}
