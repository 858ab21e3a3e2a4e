using System;
using System.Windows.Forms;

namespace WelnoNix
{
    internal static class Program
    {
        /// <summary>
        /// The program's start: the main window.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmMain());
        }
    }
}
