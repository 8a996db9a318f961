// Stand-in for the Windows service manager off Windows, where Mono's ServiceController throws
// NotImplementedException. The installed services are the files of the folder that the environment
// variable SCM_DIR names (none when it is unset): each is a service named after the file, which holds
// its status word (Running, Stopped).
using System.IO;
using System.Linq;
using System.Threading;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        Running = 4,
    }

    public class ServiceController
    {
        private readonly string file;

        private ServiceController(string file)
        {
            this.file = file;
        }

        public string ServiceName => Path.GetFileName(file);

        public ServiceControllerStatus Status =>
            (ServiceControllerStatus)Enum.Parse(typeof(ServiceControllerStatus), File.ReadAllText(file).Trim());

        public static ServiceController[] GetServices()
        {
            string folder = Environment.GetEnvironmentVariable("SCM_DIR");
            return folder == null ? new ServiceController[0] : Directory.GetFiles(folder).Select(file => new ServiceController(file)).ToArray();
        }

        public void Stop()
        {
            File.WriteAllText(file, "Stopped");
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            if (!SpinWait.SpinUntil(() => Status == desiredStatus, timeout))
            {
                throw new TimeoutException(ServiceName + " did not reach " + desiredStatus);
            }
        }
    }
}
