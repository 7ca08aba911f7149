/*
 * Passes each error message unchanged to LogManager.Error.
 */
namespace HouseClient.Common
{
    public static class RemindLogManager
    {
        public static void Error(string msg)
        {
            LogManager.Error(msg);
        }
    }
}
