/*
 * Declares HefeiPost, an internal class with no members and no base class.
 */
namespace HouseClient
{
    class HefeiPost
    {
    }
}
