/*
 * Holds the Shanxi program's entry point, whose Main accepts arguments and does nothing.
 */
namespace Shanxi
{
    class Program
    {
        static void Main(string[] args)
        {
        }
    }
}
