namespace welsaRio.DataSynchronizer
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Security;
    using System.Security.Permissions;
    using System.Security.Policy;
    using System.Windows.Forms;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Collections.Generic;
    using log4net;
    using log4net.Config;
    using welsaRio.DataSynchronizer.gui;
    using Microsoft.Win32;
    using Microsoft.Win32.TaskScheduler;
    using welsaRio.Util;
    using System.Web;
    using System.Windows.Forms.VisualStyles;
    using welsaRio.uploader;

    class DataSynchronizer
    {
		// The name of this assembly.
		private static readonly string assemblyName = Assembly.GetExecutingAssembly().GetName().Name;

		// Message posted to an existing instance to bring it to the foreground.
		private const int WM_SHOWME = FormMessageFilter.WM_SHOWWINDOW;

		/// <summary>
		/// Used to send WM_SHOWME to the threads of an earlier instance; FormMessageFilter is
		/// installed to react to it.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "PostThreadMessage")]
		private static extern bool PostThreadMessage(int threadId, int message, int wParam, int lParam);

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
        public static void Main(string[] args)
        {
        	//Force windows to use a modern security protocol when contacting web servers.
        	ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11;

            // Check for existing process.
			using(ProcessLock processLock = new ProcessLock(assemblyName)) {
				// The lock is held for the whole run and released when the using block ends.
				if (processLock.AlreadyExists) {
					// Another instance already exists, so focus it and return.
					SetForeground();
					return;
				}

				//Configure the logger.
				Assembly thisAssembly = Assembly.GetExecutingAssembly();
				string assemblyPath = thisAssembly.Location;
				string dirPath = Path.GetDirectoryName(assemblyPath);
				string logConfigDir = Path.Combine(dirPath, "config");
				string logConfigFile = Path.Combine(logConfigDir, "logconfig.xml");
				Console.WriteLine("About to configure logger.");
				// Without the config file log4net is left unconfigured and logging does nothing.
				if( File.Exists(logConfigFile)) {
					XmlConfigurator.Configure(new FileInfo(logConfigFile));
				}
				ILog logger = LogManager.GetLogger(typeof(DataSynchronizer));

				using(TaskService taskService = new TaskService()) {

					// Create application.
					Application.EnableVisualStyles();
					MainForm mainForm = new MainForm(taskService);
					IMessageFilter messageFilter = new FormMessageFilter(mainForm);
					Application.AddMessageFilter(messageFilter);
					try {

						mainForm.Visible = true;

						maybeShowLoginDialog(mainForm);
						// Run is called without a form, so the loop does not end when mainForm
						// closes; it ends only through an explicit exit.
						Application.Run();
					} finally {
						Application.RemoveMessageFilter(messageFilter);
					}
				}
			}
        }
        
        //Show the login dialog when the app starts.
        private static void maybeShowLoginDialog(Form owner) {
        	List<string> creds = CredentialUtil.GetCredentialsFromRegistry();
        	// Login prompts appear only when the user name or password is missing from the
        	// registry.
        	if(creds[0] == null || creds[1] == null) {
				FileUploaderHelper.InitializeRegistryEntries();
				string serverUrl = (string) RegUtil.GetRegistryValue(RegUtil.RV_URL, false);
				bool haveServerUrl = !String.IsNullOrWhiteSpace(serverUrl);
				
				if(haveServerUrl) {
					//Verify the URL is well-formed and the Access Web Data Connector can be reached.
					Dictionary<string, object> urlTestResults = FileUploaderHelper.VerifyServerUrl(serverUrl);
					// Any nonzero status means the URL failed, and the server form is shown as if
					// none had been set.
					int status = (int) urlTestResults["status"];
					string message = (string) urlTestResults["message"];
					if(status != FileUploaderHelper.OK_STATUS) {
						MessageBox.Show(message, "Invalid URL");
						haveServerUrl = false;
					}
				}						
				
				if(!haveServerUrl) {
					ServerURLForm serverUrlForm = new ServerURLForm(serverUrl);
					//Once the server URL is entered, don't make them re-enter this.
					serverUrlForm.ExitOnClose = true;
					serverUrlForm.ShowDialog(owner);
				}
				LoginForm loginForm = new LoginForm(creds);
				loginForm.ShowDialog(owner);
				
				if(FileUploaderHelper.wbExtractUploadSupported() && MiscUtil.FindACEProvider() == null
				) {
					//Only used for Excel workbook uploader. Skip it for
					//things like SalesForce.
					string msgACE = "For the most optimal and accurate uploads of " + 
					"your Excel workbooks would you like to download the " +
					"Microsoft Access Connectivity Engine?";
					Dictionary<string, string> aceLink = MiscUtil.GetBestACELink ();
					DialogResult dialog = MessageBox.Show (msgACE, "Install Access Connectivity Engine", MessageBoxButtons.YesNo);
					if(dialog == DialogResult.Yes) {
						Process.Start(aceLink["link"]);					
					}
				}
        	}
        }
        
        // Set the foreground process.
		private static void SetForeground() {
			Process[] processes = Process.GetProcessesByName(assemblyName);
			foreach (Process process in processes) {
				// Skips this process, which shares the assembly name.
				if (process.Id == Process.GetCurrentProcess().Id) continue;
				foreach (ProcessThread thread in process.Threads) {
					PostThreadMessage(thread.Id, WM_SHOWME, 0, 0);
				}
			}
		}
    }
}
