/*
 * Starts the service configuration form as a standalone desktop app. The install path is the app's
 * own startup folder, the auth engine and OATH calculator are selected, and cloud SMS is not.
 */
using System;
using System.Windows.Forms;
using AuthGateway.Setup.Shared;

namespace AuthGateway.Setup.ServiceConfig
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // These flags are hard-coded here, while the installer path takes them from setup
            // parameters.
            InstallFeatures featuresToInstall = new InstallFeatures();
            featuresToInstall.AppPath = Application.StartupPath;
            featuresToInstall.AuthEngineInstall = true;
            featuresToInstall.CloudSMSInstall = false;
            featuresToInstall.OathCalcInstall = true;

            Application.Run(new ServiceConfigForm(featuresToInstall));
        }
    }
}
