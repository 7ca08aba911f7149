/*
 * Empty program entry point: Main ignores its arguments and returns immediately.
 */
namespace HouseClient
{
    class Program
    {
        static void Main(string[] args)
        {
        }
    }
}
