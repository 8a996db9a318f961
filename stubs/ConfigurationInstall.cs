// Stand-in for System.Configuration.Install off Windows, with only the members the installers call:
// Mono's Installer.Install does nothing, so OnBeforeInstall is never called, and its InstallContext
// turns a parameter value of 1 into true.
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;

namespace System.Configuration.Install
{
    public class Installer : Component
    {
        public InstallContext Context { get; set; }

        public virtual void Install(IDictionary stateSaver)
        {
            OnBeforeInstall(stateSaver);
        }

        protected virtual void OnBeforeInstall(IDictionary savedState)
        {
        }
    }

    public class InstallContext
    {
        public InstallContext(string logFilePath, string[] commandLine)
        {
            foreach (string argument in commandLine)
            {
                string[] pair = argument.TrimStart('/', '-').Split(new[] { '=' }, 2);
                Parameters[pair[0]] = pair.Length == 2 ? pair[1] : "true";
            }
        }

        public StringDictionary Parameters { get; } = new StringDictionary();
    }

    public class InstallException : SystemException
    {
        public InstallException(string message) : base(message)
        {
        }
    }
}
