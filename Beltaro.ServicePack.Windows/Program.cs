/*
 * Shows SenhaForm as a modal dialog and runs ServicePackForm only when it returns OK; any other
 * result ends the program.
 */
using System;
using System.Windows.Forms;
using Beltaro.ServicePack.Windows.Forms;

namespace Beltaro.ServicePack.Windows
{
    static class Program
    {
        /// <summary>
        /// A static user object that any form can reach.
        /// </summary>
        public static Beltaro.ServicePack.Classes.User Usuario = new Beltaro.ServicePack.Classes.User();

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            SenhaForm senhaForm = new SenhaForm();
            if (senhaForm.ShowDialog() == DialogResult.OK)
            {
                Application.Run(new ServicePackForm());
            }
        }
    }
}
