/*
 * Holds an empty entry point and an empty static method Hi.
 */
namespace wex_All1
{
    public class Program
    {
        static void Main(string[] args)
        {
        }
        public static void Hi()
        { }
    }
}
