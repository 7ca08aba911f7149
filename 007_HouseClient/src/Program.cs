using System.Web;

namespace HouseClient
{
    class Program
    {
        /// <summary>
        /// Entry point has an empty body, so running the program exits immediately.
        /// </summary>
        static void Main(string[] args)
        {
        }

    }
}
