/*
 * Runs Form1 on an STA thread, as Windows Forms requires, and passes the command-line arguments
 * through.
 */
using System;
using System.Windows.Forms;

namespace UpdateSetup
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1(args));
        }
    }
}
