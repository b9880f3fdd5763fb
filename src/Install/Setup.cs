using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

namespace welsaRio.Install
{
	/// <summary>
	/// Stub to run the msi installer.
	/// </summary>
	class Setup
	{
		public static int Main(string[] args) {
			string msi = null;
			// An explicit argument is used as the path; quotes are stripped before it is wrapped
			// in quotes for msiexec.
			if(args.Length > 0) {				
				msi = args[0];
			} else {
				//Some people like to rename the msi file so we don't know its name.
				//Grab the first msi in the folder.
				DirectoryInfo dir = new DirectoryInfo(Directory.GetCurrentDirectory());
				// GetFiles does not guarantee any order, so with several msi files the one chosen
				// is not defined.
				FileInfo[] msis = dir.GetFiles("*.msi");
				if(msis.Length == 0) {
					throw new InvalidOperationException("No msi found.");
				}
				msi = msis[0].Name;
			}
			// The verbose install log uploaderinstall.log is written to the current directory.
			ProcessStartInfo info = new ProcessStartInfo("msiexec", "/i \"" + (msi == null ? "" : msi.Replace("\"", "")) + "\" /l*v uploaderinstall.log");
			info.CreateNoWindow = true;
			info.UseShellExecute = false;

			Process process = Process.Start(info);
			if( process == null) {
				throw new InvalidOperationException("Unable to execute the command:" + info.FileName + " " + info.Arguments);
			}

			Cursor.Current = Cursors.WaitCursor;
			process.WaitForExit();
			// msiexec's exit code is passed back as this launcher's exit code.
			int res = process.ExitCode;
			process.Close();

			Cursor.Current = Cursors.Default;
			return res;
		}
	}
}
