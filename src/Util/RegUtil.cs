/*
 * Keeps the application's settings in the registry. A static constructor opens or creates a
 * machine-wide key and a per-user key, each holding an APP_KEY subkey, and the static getters and
 * setters read and write values there. If any key cannot be created for lack of rights, appKey
 * stays null and the guarded accessors do nothing or return null, so callers check
 * RegistryAccessible to tell.
 */
using log4net;
using Microsoft.Win32;
using System;
using System.IO;

namespace welsaRio.Util
{
    public class RegUtil
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(RegUtil));
        public static readonly String IDB_KEY = "welsaRio";
        public static readonly String APP_KEY = "welsaRio Auto Uploader";

        //Settings
        public static readonly String RV_LAST_DIRECTORY = "Last Directory";
        public static readonly String RV_ENCRYPTED_PASSWORD = "ep";
        public static readonly String RV_USERNAME = "username";
        public static readonly String RV_URL = "URL";
        public static readonly String RV_BITNESS = "bitness";
        public static readonly String RV_SERVER_VERSION = "serverVersion";
        public static readonly String RV_UPLOADS = "uploads";

        private static RegistryKey idbKey;
        private static RegistryKey appKey;
        private static RegistryKey idbKey32;
        private static RegistryKey userKey;
        private static RegistryKey idbUserKey;

        /// <summary>
        /// Creates keys under HKLM\Software, HKLM\Software\WOW6432Node and HKCU\Software.
        /// CreateSubKey opens a key that already exists, so running this again is harmless.
        /// Creating keys under HKLM needs administrative rights, which is the
        /// UnauthorizedAccessException handled below.
        /// </summary>
        static RegUtil()
        {
            try
            {
                idbKey = Registry.LocalMachine.CreateSubKey("Software").CreateSubKey(IDB_KEY);
                idbKey32 = Registry.LocalMachine.CreateSubKey(@"Software\WOW6432Node").CreateSubKey(IDB_KEY);
                appKey = idbKey.CreateSubKey(APP_KEY);
                idbUserKey = Registry.CurrentUser.CreateSubKey("Software").CreateSubKey(IDB_KEY);
                userKey = idbUserKey.CreateSubKey(APP_KEY);
            } catch (UnauthorizedAccessException u)
            {
                appKey = null;
                String username = Environment.UserName;
                logger.Error("RegUtil(): User " + username + " has insufficient permissions to access registry. Application should be terminated gracefully: " + u.Message);
            }
        }

        /// <summary>
        /// Only appKey is checked; the per-user key is trusted to exist whenever appKey does.
        /// </summary>
        public static Boolean RegistryAccessible {
            get {
                return appKey != null;
            }
        }

        public static Object GetRegistryValue(string name, Boolean user = false)
        {
            // user selects the per-user key instead of the machine key; the value name must match
            // one of the RV_ names to be found.
            Microsoft.Win32.RegistryKey key = user ? userKey : appKey;
            return RegistryAccessible ? key.GetValue(name) : null;
        }

        public static void SetRegistryValue(string name, Object value, Boolean user = false)
        {
            if (RegistryAccessible)
            {
                Microsoft.Win32.RegistryKey key = user ? userKey : appKey;
                key.SetValue(name, value);
            }
        }

        public static void RemoveAppKey()
        {
            if (RegistryAccessible)
            {
                // With throwOnMissingSubKey false, DeleteSubKeyTree does nothing when the subkey
                // is already gone.
                idbKey.DeleteSubKeyTree(APP_KEY, false);
            }
        }

        public static void RemoveAppKey32()
        {
            if (RegistryAccessible)
            {
                idbKey32.DeleteSubKeyTree(APP_KEY, false);
            }
        }

        public static void RemoveUserKey()
        {
            if (RegistryAccessible)
            {
                idbUserKey.DeleteSubKeyTree(APP_KEY, false);
            }
        }

        public static String GetAppKeyName()
        {
            // Name is the full path, e.g. HKEY_LOCAL_MACHINE\Software\<IDB_KEY>\<APP_KEY>.
            return appKey.Name;
        }

        public static String GetUserKeyName()
        {
            return userKey.Name;
        }
    }

}
