/*
 * Configures log4net from the application config, then runs the repair form over this machine's OS
 * info on the STA UI thread.
 */
using System;
using System.Windows.Forms;
using GalneDor.Models;
using log4net.Config;

namespace GalneDor
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            XmlConfigurator.Configure();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmRepair(new OSInfo()));
        }
    }
}
