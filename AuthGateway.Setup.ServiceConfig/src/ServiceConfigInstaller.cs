/*
 * Runs the service configuration step of a setup package. Before installing, it calls StopAll on
 * the services helper. During install, it builds the feature flags and app path from the
 * installer's parameters and shows the configuration form as a modal dialog, owned by the
 * product's setup window when that window can be wrapped. Once the dialog closes with OK, it makes
 * sure two settings folders exist. It then loads the system configuration and writes client
 * credentials into a Configuration.xml in each folder. Any other dialog result aborts the install
 * with an InstallException.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Windows.Forms;
using AuthGateway.Setup.Shared;
using System.Security.AccessControl;
using AuthGateway.Shared;
using AuthGateway.Setup.Shared.Helpers;

namespace AuthGateway.Setup.ServiceConfig
{
    /// <summary>
    /// RunInstaller(true) lets installer tooling find this class and run it as a custom action.
    /// </summary>
    [RunInstaller(true)]
    public class ServiceConfigInstaller : Installer
    {
        private System.ComponentModel.IContainer components;

        public ServiceConfigInstaller()
        {
            InitializeComponent();
        }

        protected override void OnBeforeInstall(IDictionary savedState)
        {
            base.OnBeforeInstall(savedState);

            // This runs before Install, so the services are already stopped when the form is shown
            // and the settings are written.
            AuthGatewayServices services = new AuthGatewayServices();
            services.StopAll();
        }

        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);

            InstallFeatures featuresToInstall = new InstallFeatures();
            // A missing parameter reads as null, so an absent flag is not "1" and that feature
            // stays off.
            featuresToInstall.AppPath = Context.Parameters["appPath"];
            featuresToInstall.AuthEngineInstall = Context.Parameters["ae"] == "1";
            featuresToInstall.CloudSMSInstall = Context.Parameters["plsms"] == "1";
            featuresToInstall.OathCalcInstall = Context.Parameters["ploath"] == "1";

            ServiceConfigForm form = new ServiceConfigForm(featuresToInstall);

            WindowHandleWrapper productInstallForm = null;
            // Any failure to wrap the product window is swallowed, which leaves the wrapper null
            // and the dialog unowned.
            try
            {
                productInstallForm = new WindowHandleWrapper(Context.Parameters["productName"]);
            }
            catch
            {
            }
            

            if (productInstallForm == null)
            {
                if (form.ShowDialog() != DialogResult.OK)
                {
                    throw new InstallException("Error installing AuthGateway");
                }
            }
            else
            {
                // Passing the setup window as owner ties the modal dialog to it.
                if (form.ShowDialog(productInstallForm) != DialogResult.OK)
                {
                    throw new InstallException("Error installing AuthGateway");
                }
            }

            // This is a per-machine settings folder under the common application data path.
            string settingsDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Mirabex.AdminGUI", "Settings");

            // The trailing separator is trimmed so GetParent returns the real parent. For example,
            // "C:\Apps\Gateway\" becomes "C:\Apps\Gateway", whose parent is "C:\Apps", which gives
            // "C:\Apps\SettingsPublic".
            string settingsPublicDir = Directory.GetParent(featuresToInstall.AppPath.TrimEnd(Path.DirectorySeparatorChar)).FullName.TrimEnd(Path.DirectorySeparatorChar) + @"\SettingsPublic";


            // CreateDirectory also builds any missing parent folders.
            if (!Directory.Exists(settingsDir))
            {
                Directory.CreateDirectory(settingsDir);
            }

            if (!Directory.Exists(settingsPublicDir))
            {
                Directory.CreateDirectory(settingsPublicDir);
            }
            
            // Settings load only after the dialog has returned OK. The same credentials then go to
            // both folders.
            SystemConfiguration _SystemConfiguration = new SystemConfiguration(featuresToInstall.AppPath, "Settings");
            _SystemConfiguration.LoadSettings();
            
            _SystemConfiguration.WriteClientCredentials(Path.Combine(settingsDir, "Configuration.xml"));
            _SystemConfiguration.WriteClientCredentials(Path.Combine(settingsPublicDir, "Configuration.xml"));

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is created only in InitializeComponent, and it is disposed only on an
            // explicit Dispose call.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
