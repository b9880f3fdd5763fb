/*
 * Uninstall entry point that clears the program's registry keys. After the static constructor
 * configures logging, Main deletes the app and user keys, also the 32-bit app key when running as
 * a 64-bit process, then calls TaskUtil.DeleteIdbFolder with null.
 */
using welsaRio.Util;
using log4net;
using System;

namespace welsaRio.Uninstall
{
    class Uninstaller
    {
        private static readonly ILog logger;

        static Uninstaller()
        {
            MiscUtil.configureLogger();
            logger = LogManager.GetLogger(typeof(Uninstaller));
        }

        public static void Main(String[] args)
        {
            logger.Debug("Main:Removing app key " + RegUtil.GetAppKeyName());
            RegUtil.RemoveAppKey();
            RegUtil.RemoveUserKey();

            if (Environment.Is64BitProcess)
            {
                RegUtil.RemoveAppKey32();
            }

            logger.Debug("Main:Removing tasks.");
            TaskUtil.DeleteIdbFolder(null);
        }
    }
}
