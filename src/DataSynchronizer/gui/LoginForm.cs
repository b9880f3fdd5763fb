/*
 * Prefills the inputs from an optional credentials list, then on login requires both fields to be
 * non-empty, checks them with the server, and either saves them and closes with OK or shows the
 * server's message and stays open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using welsaRio.Util;

namespace welsaRio.DataSynchronizer.gui
{
    /// <summary>
    /// Asks for the welsaRio username and password and saves them to the registry once the server
    /// accepts them.
    /// </summary>
    public partial class LoginForm : Form
    {
        /// <summary>
        /// The list is read by position: index 0 fills the username and index 1 the password; a
        /// null list, a short list or a null entry leaves that field empty.
        /// </summary>
        public LoginForm(List<string> credentials)
        {
            InitializeComponent();
            Icon = Properties.Resources.Icon;
            if (credentials != null && credentials.Count > 0 && credentials[0] != null)
            {
                usernameInput.Text = credentials[0];
            }
            if (credentials != null && credentials.Count > 1 && credentials[1] != null)
            {
                passwordInput.Text = credentials[1];
            }
        }

        private void loginButton_Click(object sender, EventArgs e)
        {
            // Neither check trims, so a username of only spaces passes on to the server.
            if (usernameInput.Text.Length == 0)
            {
                MessageBox.Show("You must provide a username.", "Invalid Login");
                return;
            }
            if (passwordInput.TextLength == 0)
            {
                MessageBox.Show("You must provide a password.", "Invalid Login");
                return;
            }

            // The server is asked before anything is stored, so the registry never receives
            // credentials the server rejected.
            WindowsUtil.ShowHourGlassCursor();
            Dictionary<string, object> result = CredentialUtil.VerifyCredentials(usernameInput.Text, passwordInput.Text);
            WindowsUtil.ShowDefaultCursor();
            // The result carries an int "status" and, on failure, a string "message"; any status
            // other than OK_STATUS keeps the dialog open so the user can try again.
            if ((int)result["status"] == welsaRio.uploader.FileUploaderHelper.OK_STATUS)
            {
                CredentialUtil.SaveCredentialsToRegistry(usernameInput.Text, passwordInput.Text);
                // A DialogResult of OK tells the caller that verified credentials are now in the
                // registry.
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                MessageBox.Show((string)result["message"], "Login Failed");
            }
        }
    }
}
