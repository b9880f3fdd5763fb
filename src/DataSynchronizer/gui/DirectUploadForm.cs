using System;
using System.IO;
using System.Windows.Forms;
using welsaRio.Util;

namespace welsaRio.DataSynchronizer.gui
{
    /// <summary>
    /// Chooses an Excel workbook and uploads it now. The text file dialog and the scheduled upload
    /// dialogs are built on this one and change what is done with the chosen file.
    /// </summary>
    public partial class DirectUploadForm : Form
    {
        private Action<UploadInfo> uploaded;

        protected string fileType;

        /// <summary>
        /// The uploaded callback, when there is one, receives the upload's outcome.
        /// </summary>
        public DirectUploadForm(Action<UploadInfo> uploaded)
            : this(uploaded, "excel", "Upload Excel File", "&Upload")
        {
        }

        protected DirectUploadForm(Action<UploadInfo> uploaded, string fileType, string title, string acceptText)
        {
            InitializeComponent();
            Icon = Properties.Resources.Icon;
            this.uploaded = uploaded;
            this.fileType = fileType;
            Text = title;
            uploadButton.Text = acceptText;
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            string fileName = MiscUtil.getFilePath(fileType);
            if (fileName != null)
            {
                fileInput.Text = fileName;
                // The next file dialog opens in this folder.
                RegUtil.SetRegistryValue(RegUtil.RV_LAST_DIRECTORY, Path.GetDirectoryName(fileName));
            }
        }

        /// <summary>
        /// A missing file keeps the dialog open. A text file without a saved configuration is
        /// configured first, and nothing is done when that is cancelled.
        /// </summary>
        private void uploadButton_Click(object sender, EventArgs e)
        {
            string fileName = fileInput.Text.Trim();
            if (fileName.Length == 0)
            {
                MessageBox.Show("Please choose a file.", "No File");
                return;
            }
            if (!File.Exists(fileName))
            {
                MessageBox.Show("The file \"" + fileName + "\" does not exist.", "File Not Found");
                return;
            }
            if (fileType == "text" && !hasConfig(fileName))
            {
                TextConfigForm textConfigForm = new TextConfigForm(fileName);
                textConfigForm.ShowDialog(this);
                textConfigForm.Dispose();
                if (!hasConfig(fileName))
                {
                    return;
                }
            }
            accept(fileName);
            DialogResult = DialogResult.OK;
            Close();
        }

        private static bool hasConfig(string fileName)
        {
            return MiscUtil.readConfigFromFile(MiscUtil.GetFullConfigFileName(fileName)) != null;
        }

        /// <summary>
        /// Uploads the chosen file now and hands the outcome to the callback.
        /// </summary>
        protected virtual void accept(string fileName)
        {
            UploadInfo upload = UIHelper.UploadFile(fileName, fileType);
            if (uploaded != null)
            {
                uploaded(upload);
            }
        }
    }
}
