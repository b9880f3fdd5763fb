using System;
using System.IO;
using System.Windows.Forms;

namespace welsaRio.DataSynchronizer.gui
{
    /// <summary>
    /// A small window that shows an upload is in progress while the caller uploads on the UI
    /// thread. One is shown at a time.
    /// </summary>
    public partial class ProgressForm : Form
    {
        private static ProgressForm progressForm = null;

        private ProgressForm(string fileName)
        {
            InitializeComponent();
            Icon = Properties.Resources.Icon;
            messageLabel.Text = "Uploading " + Path.GetFileName(fileName) + "...";
        }

        /// <summary>
        /// Shows the window and paints it at once, since the upload that follows blocks the
        /// message loop. A window already shown is replaced.
        /// </summary>
        public static void ShowProgress(string fileName)
        {
            HideProgress();
            progressForm = new ProgressForm(fileName);
            progressForm.Show();
            progressForm.Refresh();
        }

        public static void HideProgress()
        {
            if (progressForm != null)
            {
                progressForm.Close();
                progressForm = null;
            }
        }
    }
}
