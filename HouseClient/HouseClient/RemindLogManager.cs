using System;

namespace HouseClient
{
    /// <summary>Errors of the listing collectors, written to the program log.</summary>
    public static class RemindLogManager
    {
        public static void Error(string msg)
        {
            LogManager.Error(msg);
        }

        public static void Error(string msg, Exception ex)
        {
            LogManager.Error(msg, ex);
        }
    }
}
