using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace AuthGateway.Shared
{
    /// <summary>
    /// The service settings in Configuration.xml of a settings folder beside the application folder.
    /// </summary>
    public class SystemConfiguration
    {
        private readonly string file;

        public SystemConfiguration(string appPath, string folder)
        {
            file = Path.Combine(Directory.GetParent(appPath.TrimEnd(Path.DirectorySeparatorChar)).FullName, folder, "Configuration.xml");
        }

        /// <summary>
        /// The settings by element name: AuthEngineServerAddress, AuthEngineServerPort and the same
        /// for CloudSMS and OATHCalc.
        /// </summary>
        public Dictionary<string, string> Settings { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Reads the file when it exists; otherwise the settings stay empty.
        /// </summary>
        public void LoadSettings()
        {
            if (File.Exists(file))
            {
                foreach (XElement setting in XElement.Load(file).Elements())
                {
                    Settings[setting.Name.LocalName] = setting.Value;
                }
            }
        }

        public void SaveSettings()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            Write(file, Settings.Keys.ToArray());
        }

        /// <summary>
        /// Writes only what a client needs to reach the AuthEngine: its address and port.
        /// </summary>
        public void WriteClientCredentials(string path)
        {
            Write(path, "AuthEngineServerAddress", "AuthEngineServerPort");
        }

        private void Write(string path, params string[] names)
        {
            new XElement("SystemConfiguration",
                names.Select(name => new XElement(name, Settings.TryGetValue(name, out string value) ? value : ""))).Save(path);
        }
    }
}
