using System;
using System.Windows.Forms;

namespace JRAssist
{
    static class Program
    {
        /// <summary>
        /// The entry point: runs the assistant's main form.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
