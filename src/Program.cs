/*
 * Runs the main window in a single-threaded apartment message loop.
 */
using System;
using System.Windows.Forms;

namespace YZApplicationServerApp
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
