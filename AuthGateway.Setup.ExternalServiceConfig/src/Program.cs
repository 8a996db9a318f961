/*
 * Starts the external service configuration window as a standalone desktop program, with the app
 * path set to the executable's startup folder and every feature flag switched on.
 */
using AuthGateway.Setup.Shared;
using System;
using System.Windows.Forms;

namespace AuthGateway.Setup.ExternalServiceConfig {
    static class Program {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main() {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Unlike the installer, this entry point reads no parameters, so all three features
            // are always turned on.
            InstallFeatures installFeatures = new InstallFeatures() {
                AppPath = Application.StartupPath,
                AuthEngineInstall = true,
                CloudSMSInstall = true,
                OathCalcInstall = true,
            };

            Application.Run(new ExternalServiceConfigForm(installFeatures));
        }
    }
}
