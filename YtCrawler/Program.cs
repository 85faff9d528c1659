using System;
using System.Windows.Forms;

namespace YtCrawler
{
    static class Program
    {
        /// <summary>
        /// The main entry point of YtCrawler.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMain());
        }
    }
}
