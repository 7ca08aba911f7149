using System;
using System.Web;
using System.Windows.Forms;

namespace HouseClient
{
    class Program
    {
        /// <summary>
        /// Entry point: opens the main window and runs until it is closed.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }

    }
}
