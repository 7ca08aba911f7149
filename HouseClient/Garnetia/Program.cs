/*
 * Empty console entry point that only imports the HouseCommon namespace.
 */
using HouseCommon;

namespace Garnetia
{
    class Program
    {
        static void Main(string[] args)
        {
        }
    }
}
