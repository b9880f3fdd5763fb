/*
 * Windows desktop helpers that switch the WinForms wait cursor and check for the built-in
 * Administrators role.
 */
using System;
using System.Windows.Forms;
using System.Security.Principal;
using System.Threading;

using System.Diagnostics;
using Microsoft.Win32.TaskScheduler;
using log4net;
using log4net.Config;

namespace welsaRio.Util {
	class WindowsUtil {

		private static readonly ILog logger = LogManager.GetLogger(typeof(WindowsUtil));

		public static void ShowHourGlassCursor() {
            Cursor.Current = Cursors.WaitCursor;
        }

        public static void ShowDefaultCursor() {
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// SetPrincipalPolicy makes Thread.CurrentPrincipal a WindowsPrincipal for the app domain,
		/// which the cast relies on; the user name is logged at debug level.
		/// </summary>
		public static Boolean HasAdminPrivileges() {
			AppDomain domain = Thread.GetDomain();
			domain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);
			WindowsPrincipal principal = (WindowsPrincipal)Thread.CurrentPrincipal;

			logger.Debug("Current user: " + principal.Identity.Name.ToString());
			Boolean admin = principal.IsInRole(WindowsBuiltInRole.Administrator);
			return admin;
		}

	}
}
