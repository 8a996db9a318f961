/*
 * Runs the external service configuration form as a custom installer step. Install lets the base
 * installer run first, builds the feature set from the installer context parameters, then shows
 * the form as a modal dialog. The install is rejected with an InstallException unless the form
 * closes with OK.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Security.AccessControl;
using System.Windows.Forms;
using AuthGateway.Setup.Shared;
using AuthGateway.Setup.Shared.Helpers;

namespace AuthGateway.Setup.ExternalServiceConfig
{
    [RunInstaller(true)]
    public partial class ServiceConfigInstaller : Installer
    {
        public ServiceConfigInstaller()
        {
            InitializeComponent();
        }

        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);

            // Each flag is true only when its parameter is exactly "1", so a missing or different
            // value gives false.
            InstallFeatures installFeatures = new InstallFeatures() {
                AppPath = Context.Parameters["appPath"],
                AuthEngineInstall = Context.Parameters["ae"] =="1",
                CloudSMSInstall = Context.Parameters["plsms"] == "1",
                OathCalcInstall = Context.Parameters["ploath"] == "1",
            };

            ExternalServiceConfigForm _frm = new ExternalServiceConfigForm( installFeatures);

            WindowHandleWrapper _parentForm = null;
            // If building the wrapper from the productName parameter throws, the error is
            // swallowed and the form is shown without an owner window.
            try {
                _parentForm = new WindowHandleWrapper(Context.Parameters["productName"]); 
            } catch {
            }

            if (_parentForm == null) {
                if (_frm.ShowDialog() != DialogResult.OK) {
                    // Reject the install if OK cannot be pressed.
                    throw new InstallException("Error installing AuthGateway");
                }
            } else {
                if (_frm.ShowDialog(_parentForm) != DialogResult.OK) {
                    // Reject the install if OK cannot be pressed.
                    throw new InstallException("Error installing AuthGateway");
                }
            }
        }
    }
}
