/*
 * Appends timestamped error entries to one log file in the data folder, with an optional exception
 * and body text. A shared lock serializes writes so concurrent callers don't interleave entries.
 * An IOException while writing is dropped rather than passed to the caller.
 */
using System;
using System.IO;

namespace HouseClient
{
    /// <summary>Writes errors to HouseClient.log in the data folder.</summary>
    public static class LogManager
    {
        private static readonly object _lock = new object();

        public static void Error(string msg)
        {
            Write(msg);
        }

        public static void Error(string msg, Exception ex)
        {
            Write(msg + Environment.NewLine + ex);
        }

        public static void Error(string msg, Exception ex, string body)
        {
            Write(msg + Environment.NewLine + ex + Environment.NewLine + body);
        }

        private static void Write(string text)
        {
            try
            {
                lock (_lock)
                {
                    // Only the first line of an entry carries the timestamp; the exception and
                    // body text may add more lines beneath it.
                    File.AppendAllText(AppDataHelper.GetDataFile("HouseClient.log"),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + text + Environment.NewLine);
                }
            }
            catch (IOException)
            {
            }
        }
    }
}
