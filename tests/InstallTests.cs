/*
 * Runs Setup.exe and Uninstaller.exe as separate processes and checks what they leave behind. For
 * Setup, that is its exit code, its output and the install log it writes into the working folder.
 * For the uninstaller, the test first creates a scheduled task and registry keys, then looks at
 * the registry folders on disk and the task folders. Each test gets its environment from
 * TestEnvironment.Init.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using welsaRio.Util;
using Xunit;

namespace welsaRio.Tests
{
    /// <summary>
    /// Setup.exe with the Windows Installer stand-in, and Uninstaller.exe.
    /// </summary>
    public class InstallTests
    {
        /// <summary>
        /// These eight bytes are the whole content of the package the passing test writes. The
        /// failing test writes plain text as its package instead.
        /// </summary>
        private static readonly byte[] OLE_SIGNATURE = { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 };

        public InstallTests()
        {
            TestEnvironment.Init();
        }

        [Fact]
        public void SetupRunsMsiexecOnTheGivenOrTheFolderPackage()
        {
            string folder = TestEnvironment.NewFolder("setup");
            File.WriteAllBytes(Path.Combine(folder, "uploader.msi"), OLE_SIGNATURE);
            string output;

            // When given a package name, Setup exits with 0 and the log in the folder records
            // InstallPackage for that name.
            Assert.Equal(0, TestEnvironment.Run("Setup.exe", out output, folder, "uploader.msi"));
            Assert.Contains("InstallPackage(uploader.msi)", File.ReadAllText(Path.Combine(folder, "uploaderinstall.log")));

            // The log is deleted so the next check reads only the second run's output. With no
            // argument, Setup must find uploader.msi in the folder on its own.
            File.Delete(Path.Combine(folder, "uploaderinstall.log"));
            Assert.Equal(0, TestEnvironment.Run("Setup.exe", out output, folder));
            Assert.Contains("InstallPackage(uploader.msi)", File.ReadAllText(Path.Combine(folder, "uploaderinstall.log")));
        }

        [Fact]
        public void SetupFailsWithoutAReadablePackage()
        {
            string folder = TestEnvironment.NewFolder("setup");
            string output;
            // A folder with no package gives a nonzero exit and the text "No msi found."
            Assert.NotEqual(0, TestEnvironment.Run("Setup.exe", out output, folder));
            Assert.Contains("No msi found.", output);

            // A text file named .msi takes the failing path; 1619 & 0xFF is 83, the exit code the
            // test expects.
            File.WriteAllText(Path.Combine(folder, "broken.msi"), "not a package");
            // msiexec's 1619, of which a Linux exit code keeps the low byte.
            Assert.Equal(1619 & 0xFF, TestEnvironment.Run("Setup.exe", out output, folder, "broken.msi"));
        }

        [Fact]
        public void UninstallerRemovesTheKeysAndTheTaskFolder()
        {
            // Creates everything the uninstaller is expected to remove: a task registered for a
            // workbook, values under the app key, and the matching key under CurrentUser, each
            // flushed so it reaches disk.
            string book = ImmediateUploadTests.MakeWorkbook(TestEnvironment.NewFolder("uninstall"), "daily.xlsx");
            using (TaskService ts = new TaskService())
            {
                TaskUtil.CreateAndRegisterIdbTask(ts, book, "excel");
            }
            RegUtil.SetRegistryValue(RegUtil.RV_USERNAME, "someone");
            RegUtil.SetRegistryValue(RegUtil.RV_LAST_DIRECTORY, "/tmp", true);
            TestEnvironment.FlushRegistry();
            Registry.CurrentUser.CreateSubKey(@"Software\" + RegUtil.IDB_KEY + @"\" + RegUtil.APP_KEY).Flush();
            // Mono stores each registry key as a folder, with names lowercased. Both folders must
            // exist before the run, so their absence afterwards comes from the uninstaller.
            string machineKey = Path.Combine(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"), "LocalMachine", "software", "welsario", "welsario auto uploader");
            string userKey = Path.Combine(Environment.GetEnvironmentVariable("HOME"), ".mono", "registry", "CurrentUser", "software", "welsario", "welsario auto uploader");
            Assert.True(Directory.Exists(machineKey) && Directory.Exists(userKey));

            string output;
            // The process output is the failure message, so a nonzero exit shows what the
            // uninstaller printed.
            Assert.True(TestEnvironment.Run("Uninstaller.exe", out output, null) == 0, output);

            // Mono keeps this process's view of the registry, so its files tell what is left;
            // the folders are made again for that view, which the other tests go on using.
            bool machineKeyLeft = Directory.Exists(machineKey);
            bool userKeyLeft = Directory.Exists(userKey);
            // The folders are recreated before the checks, so a failing check still leaves them in
            // place.
            Directory.CreateDirectory(machineKey);
            Directory.CreateDirectory(userKey);
            Assert.False(machineKeyLeft);
            Assert.False(userKeyLeft);
            using (TaskService ts = new TaskService())
            {
                // The cloud task folder under welsaRio must be gone after the uninstall.
                Assert.Null(TaskUtil.GetSubFolder(TaskUtil.GetSubFolder(ts.RootFolder, "welsaRio"), "cloud", false));
            }
        }
    }
}
