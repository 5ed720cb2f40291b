/*
 * Enables visual styles and runs MainECGForm as the main window on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace MECG
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainECGForm());
        }
    }
}
