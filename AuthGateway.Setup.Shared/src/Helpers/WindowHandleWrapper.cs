using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace AuthGateway.Setup.Shared.Helpers
{
    /// <summary>
    /// The main window of a running process whose title contains the given text, to own a dialog.
    /// </summary>
    public class WindowHandleWrapper : IWin32Window
    {
        public WindowHandleWrapper(string title)
        {
            Process owner = Process.GetProcesses().FirstOrDefault(
                process => process.MainWindowHandle != IntPtr.Zero && process.MainWindowTitle.Contains(title));
            if (owner == null)
            {
                throw new ArgumentException("No window's title contains " + title, nameof(title));
            }
            Handle = owner.MainWindowHandle;
        }

        public IntPtr Handle { get; }
    }
}
