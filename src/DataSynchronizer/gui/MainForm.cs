using System;
using System.Windows.Forms;
using Microsoft.Win32.TaskScheduler;

namespace welsaRio.DataSynchronizer.gui
{
    /// <summary>
    /// The main window: the immediate uploads and the scheduled uploads on two tabs. Closing it
    /// ends the application.
    /// </summary>
    public partial class MainForm : Form
    {
        public MainForm(TaskService ts)
        {
            InitializeComponent();
            Icon = Properties.Resources.Icon;
            scheduledUploadList.Service = ts;
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Application.Run is started without a form, so the message loop ends only here.
            // Application.Exit closes this form again, with ApplicationExitCall as the reason.
            if (e.CloseReason != CloseReason.ApplicationExitCall)
            {
                Application.Exit();
            }
        }
    }
}
