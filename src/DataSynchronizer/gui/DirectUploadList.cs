using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using welsaRio.uploader;
using welsaRio.Util;
using log4net;

namespace welsaRio.DataSynchronizer.gui
{
    public partial class DirectUploadList : UserControl
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(DirectUploadList));
        private SettingsForm settingsForm = null;
        private ResourceManager resources = new System.Resources.ResourceManager(typeof(DirectUploadList));
        private Dictionary<string, Action<UploadInfo>> contextMenuItems = null;

        public DirectUploadList()
        {
            InitializeComponent();

            // Set the list of menu items for the context menu on the display list.
            contextMenuItems = new Dictionary<string, Action<UploadInfo>>()
            {
                {"Upload", MaybeDownloadACE},
                {"Configure...", showConfigureDialog },
                {"Remove", maybeDeleteUpload}
           };

            // Layout is suspended while the list is loaded and the menu creator is set, so the
            // view lays out once rather than after each assignment.
            this.SuspendLayout();
            // Set the upload context menu items created for each item and the uploads to display.
            uploadListView.Uploads = UploadInfo.GetUploadInfos();
            uploadListView.ContextMenuItemsCreator = createContextMenuItemsForUpload;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Runs the upload now, or first offers the ACE download when workbook extraction is
        /// supported but no ACE provider is installed. In that case the upload is handed over as a
        /// delegate and only runs if the prompt invokes it.
        /// </summary>
        private void MaybeDownloadACE(UploadInfo upload)
        {
            Action uploadAct = delegate { this.uploadFile(upload); };
            // If we are using microsoft technology and the ACE provider is not found
            if (FileUploaderHelper.wbExtractUploadSupported() && (MiscUtil.FindACEProvider() == null))
            {
                UIHelper.ShowACEDownloadPrompt(this, uploadAct);
            }
            else
            {
                uploadFile(upload);
            }
        }

        private void settingsButton_Clicked(object sender, EventArgs e)
        {
            // Closes any form left from an earlier click before a new one is made. Because
            // ShowDialog blocks, this normally finds a form that is already closed.
            if(settingsForm != null) {
                settingsForm.Close();
            }
            settingsForm = new SettingsForm();
            settingsForm.ShowDialog(this);

        }

        private void selectedUploadToolStripButton_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)e.ClickedItem;
            UploadInfo selectedUpload = uploadListView.SelectedUpload;
            // Only the "Selected" item is handled here. Clicks on "New" and its submenu reach
            // their own Click handlers and fall through this switch.
            switch (item.Text)
            {
                case "Selected":
                    // The message depends on whether there is anything to select: an empty list
                    // asks for a new upload rather than a selection.
                    if (selectedUpload == null)
                    {
                        if (uploadListView.Uploads.Count > 0)
                        {
                            MessageBox.Show("Please select an existing file upload to execute.", "Select File Upload");
                        }
                        else
                        {
                            MessageBox.Show("There are no existing file uploads to execute. Please upload a new file.", "No File Uploads");
                        }
                    }
                    else
                    {
                        // The drop-down is hidden before the upload starts, so it does not stay
                        // open behind the progress form and message boxes.
                        uploadToolStripButton.HideDropDown();
                        MaybeDownloadACE(selectedUpload);
                    }
                    break;
            }
        }

        /// <summary>
        /// Keeps at most one entry per file name and puts the latest one at the top. For example,
        /// re-uploading the third file moves it to index 0 and selects it, and the list is saved
        /// through refreshUploads.
        /// </summary>
        private void addOrUpdateUpload(UploadInfo upload)
        {
            // Get the uploads.
            List<UploadInfo> uploads = uploadListView.Uploads;
            // Search to see if this upload already exists.
            UploadInfo existingUpload = uploads.Find(u => u.fileName == upload.fileName);
            // If it exists, remove it.
            if (existingUpload != null) {
                // Removal is by reference to the match found above, so only the first entry with
                // that name is dropped.
                uploads.Remove(existingUpload);
            }
            // Add the upload to the list.
            uploads.Insert(0, upload);
            // Refresh the uploads list with the updated uploads information.
            refreshUploads();
            // Highlight the new upload that was just created.
            uploadListView.SelectedIndex = 0;
        }
        private void maybeDeleteUpload(UploadInfo upload)
        {
            // Get the name for the file
            string fileName = Path.GetFileName(upload.fileName);
            // Ask the user to confirm the removal of the upload.
            string message = string.Format("Are you certain you want to remove the upload \"{0}\" from this list? This will NOT delete the associated file.", fileName);
            DialogResult result = MessageBox.Show(message, "Remove Immediate Upload",
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
            // Delete if the user demanded.
            if (result == DialogResult.Yes)
            {
                deleteUpload(upload);
            }
        }
        /// <summary>
        /// Removes the entry, deletes the text upload's config file, saves the list and moves the
        /// selection to a neighbouring row. Nothing happens if no entry has the name any more.
        /// </summary>
        private void deleteUpload(UploadInfo upload)
        {
            // If there's a subsequent upload, select that as the filename control's value.
            // Otherwise, set the value to the last element of the list.
            List<UploadInfo> uploads = uploadListView.Uploads;
            // Names are compared with Equals, which is case-sensitive, the same as the == match in
            // addOrUpdateUpload.
            int uploadIndex = uploads.FindIndex(u => u.fileName.Equals(upload.fileName));
            // Delete that element if the upload, if it still exists.
            if (uploadIndex != -1)
            {
                // If the upload is a text upload, delete the config file.
                if (upload.fileType == "text")
                {
                    // Get the config file name for the upload.
                    string configFilename = MiscUtil.GetFullConfigFileName(upload.fileName);
                    // Delete the config file.
                    File.Delete(configFilename);
                }
                // Delete the upload from the uploads, in memory.
                uploads.Remove(uploads[uploadIndex]);
                // Refresh the upload data.
                refreshUploads();
                // Select the element before the element that was selected.
                if (uploads.Count > 0)
                {
                    // Keeps the selection at the same position, which now holds the next entry.
                    // When the last row was removed, the index equals the new count, so the
                    // selection steps back one. For example, removing index 4 of 5 leaves 4
                    // entries and selects index 3.
                    uploadListView.SelectedIndex = uploadIndex == uploads.Count ? uploadIndex - 1 : uploadIndex;
                }
            }
        }
        private void showConfigureDialog(UploadInfo upload)
        {
            // Get the file name.
            string fileName = upload.fileName;
            // Open the config dialog for the selected file.
            TextConfigForm textConfigForm = new TextConfigForm(fileName);
            textConfigForm.ShowDialog();
        }
        /// <summary>
        /// Redraws the view and then writes the list to storage. Every change to the list goes
        /// through here, so nothing is redrawn without also being saved.
        /// </summary>
        private void refreshUploads()
        {
            uploadListView.RefreshUploads();
            UploadInfo.SaveUploadInfos(uploadListView.Uploads);
        }
        /// <summary>
        /// Uploads synchronously on the UI thread and records the outcome, successful or not, as
        /// the newest list entry together with the server message.
        /// </summary>
        private void uploadFile(UploadInfo upload)
        {
            // Add the upload to the list of uploads.
            addOrUpdateUpload(UIHelper.UploadFile(upload.fileName, upload.fileType));
        }
        /// <summary>
        /// When ACE is missing, the suppressible prompt comes first. Answering Yes opens the ACE
        /// download link instead of the upload dialog, so the user must start the upload again
        /// afterwards.
        /// </summary>
        private void showNewExcelFileUploadDialog()
        {
            // If we are using microsoft technology and ACE provider is not Found
            if (FileUploaderHelper.wbExtractUploadSupported() && (MiscUtil.FindACEProvider() == null))
            {
                string message = "For the most optimal and accurate upload of your Excel workbook" +
                                 " would you like to download the Microsoft Access Connectivity Engine?";
                var aceLink = MiscUtil.GetBestACELink();
                // Every "ACE" in the prompt text is replaced with the name of the chosen download.
                // A null result, which may mean the prompt was suppressed, leads to the upload
                // dialog.
                object result = SuppressibleMessageBox.MaybeShow(this, "installACE", message.Replace("ACE", aceLink["name"]),
                    "Install Access Connectivity Engine", MessageBoxButtons.YesNo);
                // If the result exists and the result was to yes
                if (result != null && (DialogResult)result == DialogResult.Yes)
                {
                    // Navigate to the best ace
                    Process.Start(aceLink["link"]);
                }
                else
                {
                    // Show the direct upload dialog for an excel file.
                    DirectUploadForm directUploadForm = new DirectUploadForm(addOrUpdateUpload);
                    directUploadForm.ShowDialog();
                }
            }
            else
            {
                // Show the direct upload dialog for an excel file.
                DirectUploadForm directUploadForm = new DirectUploadForm(addOrUpdateUpload);
                directUploadForm.ShowDialog();
            }
        }
        private void showNewTextFileUploadDialog()
        {
            // Show the text upload dialog.
            DirectTextUploadForm textUploadForm = new DirectTextUploadForm(addOrUpdateUpload);
            textUploadForm.ShowDialog();
        }
        /// <summary>
        /// Builds a fresh dictionary for each upload. It is empty when no row is under the menu,
        /// and "Configure..." is left out for anything that is not a text upload.
        /// </summary>
        private Dictionary<string, Action<UploadInfo>> createContextMenuItemsForUpload(UploadInfo upload)
        {
            Dictionary<string, Action<UploadInfo>> dict = new Dictionary<string, Action<UploadInfo>>();
            if (upload == null)
            {
                return dict;
            }
            foreach (var key in contextMenuItems.Keys)
            {
                if (key == "Configure..." && upload.fileType != "text")
                {
                    continue;
                }
                dict.Add(key, contextMenuItems[key]);
            } return dict;
        }

        private void uploadToolStripButton_DropDownOpening(object sender, EventArgs e)
        {
            // Index 1 is the "Selected" item because of the order the designer adds items to the
            // drop-down. Reordering those items would make this line enable the wrong one.
            uploadToolStripButton.DropDownItems[1].Enabled = uploadListView.Uploads.Count > 0;
        }

        private void uploadListView_Load(object sender, EventArgs e)
        {

        }

        private void uploadNewMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void uploadToolStripButton_Click(object sender, EventArgs e)
        {

        }

        private void excelFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
           showNewExcelFileUploadDialog();
        }

        private void textFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showNewTextFileUploadDialog();
        }
    }
}
