namespace AuthGateway.Setup.Shared
{
    /// <summary>
    /// The application folder and the optional parts selected for install.
    /// </summary>
    public class InstallFeatures
    {
        public string AppPath { get; set; }
        public bool AuthEngineInstall { get; set; }
        public bool CloudSMSInstall { get; set; }
        public bool OathCalcInstall { get; set; }
    }
}
