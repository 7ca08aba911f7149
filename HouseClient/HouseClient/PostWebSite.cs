/*
 * Describes one posting site and turns its ClassName into a working poster. PostType looks that
 * name up in this program's assembly. CanDelete and CanRefresh report whether the class declares
 * its own non-public instance DeleteHouseData or RefreshHouseData rather than inheriting the one
 * from HousePostBase. CreatePost makes an instance and links it back to this site.
 */
using System;
using System.Drawing;
using System.Reflection;

namespace HouseClient
{
    /// <summary>One posting site of the registry (Data/PostWebSites.txt).</summary>
    public class PostWebSite
    {
        public int SiteId;
        public string SiteName;
        public string ClassName;
        public string RegUrl;
        public Image SiteImage;

        public Type PostType
        {
            // ClassName must be the namespace-qualified type name, because an unknown name makes
            // GetType return null.
            get { return typeof(PostWebSite).Assembly.GetType(ClassName); }
        }

        public bool CanDelete
        {
            get { return Overrides("DeleteHouseData"); }
        }

        public bool CanRefresh
        {
            get { return Overrides("RefreshHouseData"); }
        }

        private bool Overrides(string method)
        {
            Type type = PostType;
            // A class that inherits the base method unchanged gets false, and so does a site whose
            // class is not found.
            return type != null && type.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).DeclaringType != typeof(HousePostBase);
        }

        /// <summary>A new object of the site class, or null when the class is not in the program.</summary>
        public HousePostBase CreatePost()
        {
            Type type = PostType;
            if (type == null)
            {
                return null;
            }
            HousePostBase post = (HousePostBase)Activator.CreateInstance(type);
            // The new post knows which site it belongs to before any caller uses it.
            post.WebSite = this;
            return post;
        }
    }
}
