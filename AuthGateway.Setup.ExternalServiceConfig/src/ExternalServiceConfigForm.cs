/*
 * Shows the shared service address and port form under its own window title.
 */
using AuthGateway.Setup.Shared;

namespace AuthGateway.Setup.ExternalServiceConfig
{
    public class ExternalServiceConfigForm : ServiceConfigForm
    {
        public ExternalServiceConfigForm(InstallFeatures installFeatures) : base(installFeatures)
        {
            Text = "External service configuration";
        }
    }
}
