using System;
using System.ServiceProcess;

namespace AuthGateway.Setup.Shared
{
    /// <summary>
    /// The product's installed Windows services: those whose name starts with "AuthGateway".
    /// </summary>
    public class AuthGatewayServices
    {
        public void StopAll()
        {
            foreach (ServiceController service in ServiceController.GetServices())
            {
                if (service.ServiceName.StartsWith("AuthGateway") && service.Status != ServiceControllerStatus.Stopped)
                {
                    service.Stop();
                    service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                }
            }
        }
    }
}
