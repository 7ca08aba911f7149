/*
 * Declares an empty STA-threaded entry point that returns immediately.
 */
using System;

namespace FujianHouse
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
        }
    }
}
