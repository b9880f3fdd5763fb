using System;
using System.Windows.Forms;
using welsaRio.uploader;
using welsaRio.Util;

namespace welsaRio.DataSynchronizer.gui
{
    /// <summary>
    /// Shows the client version and the saved server with its version. With refresh the server
    /// version is asked of the server (a full login) instead of read from the registry.
    /// </summary>
    public partial class AboutForm : Form
    {
        public AboutForm(bool refresh)
        {
            InitializeComponent();
            Icon = Properties.Resources.Icon;
            clientVersionLabel.Text = "Client version: " + Properties.Resources.build;
            serverUrlLabel.Text = "Server: " + (string)RegUtil.GetRegistryValue(RegUtil.RV_URL);
            WindowsUtil.ShowHourGlassCursor();
            string serverVersion = FileUploaderHelper.GetServerVersion(refresh);
            WindowsUtil.ShowDefaultCursor();
            serverVersionLabel.Text = "Server version: " + (String.IsNullOrWhiteSpace(serverVersion) ? "Unknown" : serverVersion);
        }
    }
}
