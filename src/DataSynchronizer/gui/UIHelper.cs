namespace welsaRio.DataSynchronizer.gui
{

	using welsaRio.Util;
	using welsaRio.uploader;
	using System.Diagnostics;
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using log4net;
	using Microsoft.Win32;
    
    /// <summary>
    /// GUI related helper methods go here.
    /// </summary>
	class UIHelper
	{		
		/// <summary>
		/// Offers the ACE download for Excel uploads; noCallback runs when the prompt is suppressed
		/// (null result) or answered No.
		/// </summary>
		public static void ShowACEDownloadPrompt(IWin32Window owner, Action noCallback) {
			Dictionary<string, string> aceLink = MiscUtil.GetBestACELink ();
			string message = "For the most optimal and accurate upload of " +
				"your Excel workbook would you like to download the " +
				"Microsoft Access Connectivity Engine?";
			object dialog = SuppressibleMessageBox.MaybeShow (owner, "installACE",
				message.Replace("Microsoft Access Connectivity Engine",aceLink["name"]), 
				"Install Access Connectivity Engine", MessageBoxButtons.YesNo
			);
			if(dialog != null
				&& (DialogResult) dialog == DialogResult.Yes) {
				Process.Start(aceLink["link"]);
			} else {
				if(noCallback != null) {
					noCallback.Invoke();
				}
			}
		}

		/// <summary>
		/// Uploads synchronously on the UI thread, shows the result and returns the outcome,
		/// successful or not, as an upload entry with the server message.
		/// </summary>
		public static UploadInfo UploadFile(string fileName, string fileType) {
			// Set the default cursor to the loading (hour glass) cursor.
			WindowsUtil.ShowHourGlassCursor();
			// Show the progress bar.
			ProgressForm.ShowProgress(fileName);
			// Uploaded the file with the appropriate type.
			Dictionary<string, object> results = FileUploader.UploadFile(fileName, null, fileType);
			// Get the status
			int status = (int)results["status"];
			// Get the message from the request.
			string message = (string)results["message"];
			// A status of 0 means success; any other value is shown as a failure, but the entry is
			// still returned.
			string messageTitle = FileUploaderHelper.OK_STATUS == status ? "Upload Successful" : "Upload Failed";
			// Hide the progress bar
			ProgressForm.HideProgress();
			// Reset the cursor to the previous cursor.
			WindowsUtil.ShowDefaultCursor();
			// Show the result of the upload.
			MessageBox.Show(message, messageTitle);
			// Delete the message file
			MiscUtil.DeleteStatusFile(fileName);
			return new UploadInfo(fileName, DateTime.Now, message, fileType);
		}
	}
	
}
