/*
 * Drives the setup forms from a timer while their message loop runs, handing each tick's visible
 * window to a scripted step, then checks how many ticks found it open and which settings reached
 * disk.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using AuthGateway.Setup.ExternalServiceConfig;
using AuthGateway.Setup.Shared;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FormTests
{
    public static readonly string[] Valid = { "AuthEngineServerAddress=ae.local", "AuthEngineServerPort=9050",
        "CloudSMSServerAddress=sms.local", "CloudSMSServerPort=9060", "OATHCalcServerAddress=oath.local", "OATHCalcServerPort=9070" };
    public static readonly string[] WithoutCloudSms = Valid.Where(v => !v.StartsWith("CloudSMS")).ToArray();

    /// <summary>
    /// Runs show with a timer that hands the open window to each step in turn, and closes it when it
    /// is still open after the last; returns the number of ticks that found it open.
    /// </summary>
    public static int Drive(Action show, params Action<Form>[] steps)
    {
        int taken = 0;
        using (Timer timer = new Timer { Interval = 200 })
        {
            timer.Tick += (sender, e) =>
            {
                // Ticks fire on this thread only while show pumps messages; the first visible open
                // form gets the next step, or is closed once the steps run out.
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible);
                if (form != null)
                {
                    if (taken < steps.Length) steps[taken](form); else form.Close();
                    // Counted only when a form was found, so a form that closes on its last step
                    // leaves taken equal to the step count.
                    taken++;
                }
            };
            timer.Start();
            show();
        }
        return taken;
    }

    /// <summary>
    /// Fills the boxes named in "Name=value" pairs, then clicks OK.
    /// </summary>
    public static Action<Form> Ok(params string[] values) => form =>
    {
        foreach (string[] pair in values.Select(value => value.Split('=')))
        {
            // Splitting on '=' keeps a value such as a single space, and Find searches nested
            // controls by box name.
            form.Controls.Find(pair[0], true)[0].Text = pair[1];
        }
        ((Button)form.AcceptButton).PerformClick();
    };

    public static readonly Action<Form> Cancel = form => ((Button)form.CancelButton).PerformClick();

    /// <summary>
    /// A random temp root that is never created here, so a missing App folder shows that nothing
    /// was saved.
    /// </summary>
    public static string NewAppPath() => Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "App", "Bin");

    /// <summary>
    /// The settings of a file as "Name=value" pairs, space separated.
    /// </summary>
    public static string Read(string file) =>
        string.Join(" ", XElement.Load(file).Elements().Select(setting => setting.Name.LocalName + "=" + setting.Value));

    [Fact]
    public void ExternalServiceConfigForm_SavesOnlyOnOkWithValidRows()
    {
        string appPath = NewAppPath();
        var features = new InstallFeatures { AppPath = appPath, AuthEngineInstall = true, CloudSMSInstall = true, OathCalcInstall = true };
        var form = new ExternalServiceConfigForm(features);

        Assert.Equal(1, Drive(() => Application.Run(form), Cancel));
        Assert.False(Directory.Exists(Path.GetDirectoryName(appPath)));
        form = new ExternalServiceConfigForm(features);
        // The first step blanks the AuthEngine address after filling valid values, the second
        // fixes it but gives port 65536, and the third fixes the port; only the third saves and
        // closes, so three ticks run.
        int taken = Drive(() => Application.Run(form),
            Ok(Valid.Append("AuthEngineServerAddress= ").ToArray()),
            Ok("AuthEngineServerAddress=ae.local", "OATHCalcServerPort=65536"),
            Ok("OATHCalcServerPort=9070"));

        Assert.Equal(3, taken);
        // Settings sit beside Bin, in App/Settings; the test expects them in box order, which is
        // Valid's order.
        Assert.Equal(string.Join(" ", Valid), Read(Path.Combine(appPath, "..", "Settings", "Configuration.xml")));
    }

    [Fact]
    public void ServiceConfigForm_AsTheProgramBuildsIt_LeavesCloudSmsOut()
    {
        var form = new ServiceConfigForm(new InstallFeatures { AppPath = NewAppPath(),
            AuthEngineInstall = true, CloudSMSInstall = false, OathCalcInstall = true });

        Assert.False(form.Controls["CloudSMSServerAddress"].Enabled);
        // The CloudSMS boxes are disabled and skipped by validation, so the four remaining values
        // pass in one step.
        Assert.Equal(1, Drive(() => Application.Run(form), Ok(WithoutCloudSms)));
    }
}
