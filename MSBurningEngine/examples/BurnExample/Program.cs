/*
 * Runs the burn example form on a folder and an optional file to change and returns the form's
 * exit code, or prints usage and returns 2 without a folder.
 */
using System;
using System.Windows.Forms;

namespace BurnExample
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("Usage: BurnExample.exe FOLDER [FILE-TO-CHANGE]");
                return 2;
            }
            Application.EnableVisualStyles();
            BurnExampleForm form = new BurnExampleForm(args[0], args.Length > 1 ? args[1] : null);
            Application.Run(form);
            return form.ExitCode;
        }
    }
}
