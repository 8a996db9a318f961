/*
 * Runs both service config installers with command-line style arguments and drives their forms
 * with the shared helpers, checking which services stop and which settings files get written.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using Xunit;
using static FormTests;

public class InstallerTests
{
    /// <summary>
    /// InstallContext parses these into appPath, ae, plsms, ploath and productName; the product
    /// name is a title that no open window is expected to have.
    /// </summary>
    private static InstallContext Context(string appPath) => new InstallContext(null,
        new[] { "/appPath=" + appPath, "/ae=1", "/plsms=0", "/ploath=1", "/productName=No such window" });

    [Fact]
    public void ServiceConfigInstaller_StopsServicesAndWritesSettings()
    {
        string services = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        File.WriteAllText(Path.Combine(services, "AuthGatewayEngine"), "Running");
        File.WriteAllText(Path.Combine(services, "Spooler"), "Running");
        // GetServices lists this folder's files as services, each file holding its status word.
        Environment.SetEnvironmentVariable("SCM_DIR", services);
        string appPath = NewAppPath(), app = Path.GetDirectoryName(appPath);
        string common = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Mirabex.AdminGUI", "Settings", "Configuration.xml");
        File.Delete(common);
        // The trailing separator checks that the settings still land beside Bin, in App.
        var installer = new AuthGateway.Setup.ServiceConfig.ServiceConfigInstaller { Context = Context(appPath + Path.DirectorySeparatorChar) };

        Drive(() => installer.Install(new Hashtable()), Ok(WithoutCloudSms));

        Assert.Equal("Stopped", File.ReadAllText(Path.Combine(services, "AuthGatewayEngine")));
        Assert.Equal("Running", File.ReadAllText(Path.Combine(services, "Spooler")));
        // CloudSMS was not selected, so its disabled boxes are saved empty.
        Assert.Equal(string.Join(" ", Valid).Replace("sms.local", "").Replace("9060", ""), Read(Path.Combine(app, "Settings", "Configuration.xml")));
        // The public and common copies hold only the AuthEngine address and port.
        Assert.Equal(string.Join(" ", Valid.Take(2)), Read(Path.Combine(app, "SettingsPublic", "Configuration.xml")));
        Assert.Equal(string.Join(" ", Valid.Take(2)), Read(common));
    }

    [Fact]
    public void Installers_CompleteOnlyOnOk()
    {
        string appPath = NewAppPath();
        Installer[] installers = { new AuthGateway.Setup.ExternalServiceConfig.ServiceConfigInstaller(), new AuthGateway.Setup.ServiceConfig.ServiceConfigInstaller() };
        foreach (Installer installer in installers)
        {
            installer.Context = Context(appPath);
            // Cancel must make each installer throw InstallException and write nothing.
            Assert.Throws<InstallException>(() => Drive(() => installer.Install(new Hashtable()), Cancel));
        }
        Assert.False(Directory.Exists(Path.GetDirectoryName(appPath)));

        // No assert follows: completing without an exception is the check.
        Drive(() => installers[0].Install(new Hashtable()), Ok(Valid));
    }
}
