/*
 * Holds an empty Main entry point and an empty static Hi method.
 */
namespace wex_All2
{
    public class Program
    {
        private static void Main(string[] args)
        {
        }

        public static void Hi()
        {
        }
    }
}
