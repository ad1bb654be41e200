/*
 * Entry point that runs the configurator only when the process holds the Administrator role, and
 * otherwise shows a message and ends. A hidden MainForm gets its Shown handler called directly
 * instead of a message loop.
 */
using System;
using System.Security.Principal;
using System.Windows.Forms;

namespace WebLabelingActiveXConfigurator
{
    internal static class Program
    {
        #region Methods

        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            if (IsUserAdministrator())
            {
                MainForm mainForm = new MainForm();

                if (mainForm.Hidden)
                {
                    mainForm.MainForm_Shown(null, new EventArgs());
                }
                else
                {
                    // Runs a second, newly created MainForm rather than the instance created
                    // above.
                    Application.Run(new MainForm());
                }
            }
            else
            {
                MessageBox.Show("L'applicazione può essere eseguita solo da utenti con privilegi di amministratore.");
            }
        }


        public static bool IsUserAdministrator()
        {
            bool res;

            try
            {
                WindowsIdentity user = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new WindowsPrincipal(user);
                res = principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch
            {
                // Any failure to get the identity or check its role counts as not being an
                // administrator.
                res = false;
            }

            return (res);
        }

        #endregion
    }
}
