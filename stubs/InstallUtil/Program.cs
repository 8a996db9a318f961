// Stand-in for InstallUtil, the Windows installer host, which this machine lacks:
// InstallUtil <assembly> /name=value ... creates each public [RunInstaller(true)] Installer of the
// assembly, sets its Context from the arguments and installs it; when one throws, it prints the
// error and exits 1.
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Linq;
using System.Reflection;

static class Program
{
    [STAThread]
    static int Main(string[] args)
    {
        try
        {
            foreach (Type type in Assembly.LoadFrom(args[0]).GetExportedTypes()
                .Where(type => type.GetCustomAttribute<RunInstallerAttribute>()?.RunInstaller == true))
            {
                Installer installer = (Installer)Activator.CreateInstance(type);
                installer.Context = new InstallContext(null, args.Skip(1).ToArray());
                installer.Install(new Hashtable());
            }
            return 0;
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e.Message);
            return 1;
        }
    }
}
