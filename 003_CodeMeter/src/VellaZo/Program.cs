/*
 * Starts the WizardFrame form and passes it all command-line arguments. A /Q, /QN or /QUIET
 * switch, matched case-insensitively after trimming, makes the program only construct the frame,
 * without running a message loop. Any exception is written to standard error and sets exit code 1.
 */
using System;
using System.Windows.Forms;

namespace VellaZo
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        public static void Main(string[] args) 
        {
            var isQuiet = false;
            
            if (args != null)
            {
                foreach (var s in args)
                {
                    // A matching switch anywhere in the list turns quiet mode on, and the
                    // arguments still reach WizardFrame unchanged.
                    if (s != null && (s.Trim().ToUpper() == "/QN" || s.Trim().ToUpper() == "/QUIET" || s.Trim().ToUpper() == "/Q"))
                    {
                        isQuiet = true;
                    }
                }
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            try
            {
                if (isQuiet)
                {
                    new WizardFrame(args);
                }
                else
                {
                    Application.Run(new WizardFrame(args));
                }
            } catch (Exception ex) {
                Console.Error.WriteLine(ex);
                Environment.ExitCode = 1;
            }
        }
    }
}
