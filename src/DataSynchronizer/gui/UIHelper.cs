namespace welsaRio.DataSynchronizer.gui
{

	using welsaRio.Util;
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
				message.Replace("ACE",aceLink["name"]), 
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
	}
	
}
