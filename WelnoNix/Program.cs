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
            // An error in a menu or button handler is reported and the program goes on, as the
            // Windows default does; where WPF is missing, the screens that host it fail this way.
            Application.ThreadException += (sender, e) => MessageBox.Show(e.Exception.Message, "WelnoNix",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
            Application.Run(new frmMain());
        }
    }
}
