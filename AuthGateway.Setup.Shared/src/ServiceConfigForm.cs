/*
 * Lays out a label, address box and port box per service, prefilled from the settings file and
 * enabled only for selected parts. OK marks each invalid enabled box; only when none fail does it
 * write every box, disabled ones included, to the settings and close with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AuthGateway.Shared;

namespace AuthGateway.Setup.Shared
{
    /// <summary>
    /// The address and port of each service; only the rows of the selected parts are enabled.
    /// OK checks the enabled rows, then saves the settings beside the app path.
    /// </summary>
    public class ServiceConfigForm : Form
    {
        /// <summary>
        /// Order must match selected; each name prefixes its two box names, which are also the
        /// setting keys.
        /// </summary>
        private static readonly string[] Services = { "AuthEngine", "CloudSMS", "OATHCalc" };
        private readonly bool[] selected;
        private readonly SystemConfiguration configuration;
        private readonly List<TextBox> boxes = new List<TextBox>();
        private ErrorProvider errorProvider;

        public ServiceConfigForm(InstallFeatures features)
        {
            selected = new[] { features.AuthEngineInstall, features.CloudSMSInstall, features.OathCalcInstall };
            // Settings load before the controls are built because AddBox prefills each box from
            // them.
            configuration = new SystemConfiguration(features.AppPath, "Settings");
            configuration.LoadSettings();
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            errorProvider = new ErrorProvider();
            for (int i = 0; i < Services.Length; i++)
            {
                int top = 15 + 30 * i;
                Controls.Add(new Label { Text = Services[i], Location = new Point(12, top + 3), Enabled = selected[i] });
                AddBox(Services[i] + "ServerAddress", new Rectangle(120, top, 180, 20), selected[i]);
                AddBox(Services[i] + "ServerPort", new Rectangle(320, top, 70, 20), selected[i]);
            }
            Button okButton = new Button { Text = "OK", Location = new Point(225, 110) };
            okButton.Click += OkButton_Click;
            Button cancelButton = new Button { Text = "Cancel", Location = new Point(315, 110), DialogResult = DialogResult.Cancel };
            cancelButton.Click += (sender, e) => Close();
            Controls.AddRange(boxes.ToArray());
            Controls.AddRange(new Control[] { okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new Size(410, 145);
            Text = "Service configuration";
        }

        private void AddBox(string name, Rectangle bounds, bool enabled)
        {
            configuration.Settings.TryGetValue(name, out string value);
            boxes.Add(new TextBox { Name = name, Bounds = bounds, Enabled = enabled, Text = value });
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            bool valid = true;
            foreach (TextBox box in boxes.Where(box => box.Enabled))
            {
                // Address boxes fail only when blank after trimming; port boxes need an integer
                // from 1 to 65535, so 65536 fails. An empty error clears an earlier mark.
                string error = !box.Name.EndsWith("Port") ? (box.Text.Trim() == "" ? "Enter the server's address." : "")
                    : int.TryParse(box.Text, out int port) && port >= 1 && port <= 65535 ? "" : "Enter a port from 1 to 65535.";
                errorProvider.SetError(box, error);
                // The loop never stops early, so one click marks every bad box.
                valid &= error == "";
            }
            if (valid)
            {
                foreach (TextBox box in boxes)
                {
                    configuration.Settings[box.Name] = box.Text;
                }
                configuration.SaveSettings();
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }
}
