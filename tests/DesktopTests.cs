/*
 * Exercises the desktop program's forms on a UI thread through the Gui helpers, and starts
 * DataSynchronizer.exe as a separate process to test its single-instance lock. In the Gui.Run
 * calls, the first delegate opens a form, the second script clicks and types into it, and the
 * Gui.Message entries and dialog delegates that follow list the message boxes the script is
 * expected to raise, in the order it raises them. Settings and credentials are first seeded with
 * TestEnvironment.SaveSettings, and the registry is read back afterwards through RegUtil and
 * CredentialUtil. This makes it possible to tell which steps saved something.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32.TaskScheduler;
using welsaRio.DataSynchronizer;
using welsaRio.DataSynchronizer.gui;
using welsaRio.Util;
using Xunit;

namespace welsaRio.Tests
{
    /// <summary>
    /// The desktop program's start, main window, login, settings and about.
    /// </summary>
    public class DesktopTests
    {
        public DesktopTests()
        {
            // Runs before every test, because xUnit builds a new instance for each one.
            TestEnvironment.Init();
        }

        [Fact]
        public void MainWindowHoldsBothListsAndClosingItEndsTheProgram()
        {
            // A scheduled task is registered for a uniquely named workbook before the window
            // opens, so the Scheduled Uploads list has a known entry to find by its file name.
            string book = ImmediateUploadTests.MakeWorkbook(TestEnvironment.NewFolder("main"), "main-" + Guid.NewGuid().ToString("N") + ".xlsx");
            using (TaskService ts = new TaskService())
            {
                TaskUtil.CreateAndRegisterIdbTask(ts, book, "excel");
            }
            bool ran = false;
            // The checks are queued with BeginInvoke and run once the message loop starts.
            // Application.Run is given no form, so it returns only if closing MainForm ends the
            // loop itself; ran records that it did.
            Gui.Run(() =>
            {
                using (TaskService ts = new TaskService())
                {
                    MainForm mainForm = new MainForm(ts);
                    mainForm.Visible = true;
                    mainForm.BeginInvoke(new System.Action(() =>
                    {
                        Assert.Equal("welsaRio Auto Uploader", mainForm.Text);
                        Assert.Equal(new[] { "Immediate Uploads", "Scheduled Uploads" },
                            Gui.Find<TabControl>(mainForm, "tabControl").TabPages.Cast<TabPage>().Select(page => page.Text));
                        Gui.Find<DirectUploadList>(mainForm, "directUploadList");
                        IdbTaskListView tasks = Gui.Find<IdbTaskListView>(mainForm, "taskListView");
                        Assert.Contains(Path.GetFileName(book), tasks.Tasks.Select(task => task.Name));
                        mainForm.Close();
                    }));
                    Application.Run();
                    ran = true;
                }
            });
            Assert.True(ran);
        }

        [Fact]
        public void OnlyOneProcessHoldsTheLock()
        {
            // The lock file is in the temp folder, which Mono reads from TMPDIR, TMP or TEMP when
            // a process starts; the programs started here get this process's.
            string temp = Environment.GetEnvironmentVariable("TEMP");
            // Pointing TEMP at this process's temp path makes the started programs use the same
            // folder, and so the same lock file. The old value is restored in finally, and if it
            // was null, restoring it removes the variable again.
            Environment.SetEnvironmentVariable("TEMP", Path.GetTempPath());
            try
            {
                StartWhileAnotherHoldsTheLock();
            }
            finally
            {
                Environment.SetEnvironmentVariable("TEMP", temp);
            }
        }

        private static void StartWhileAnotherHoldsTheLock()
        {
            string output;
            Process second;
            // This process takes the lock first, and AlreadyExists being false confirms it got it;
            // the program started while the lock is held must then exit with code 0.
            using (ProcessLock first = new ProcessLock("DataSynchronizer"))
            {
                Assert.False(first.AlreadyExists);
                // The program started meanwhile finds the lock taken and ends at once.
                Assert.Equal(0, TestEnvironment.Run("DataSynchronizer.exe", out output, null));
            }

            // Once it is released, the program takes it and keeps it while it runs.
            second = Process.Start(new ProcessStartInfo("mono", TestEnvironment.Quote(Path.Combine(TestEnvironment.OutDir, "DataSynchronizer.exe"))) { UseShellExecute = false });
            try
            {
                // Polls up to 100 times at 200 ms, about 20 seconds, until the lock file holds the
                // child's process id. The loop itself never fails; if the id never appears, the
                // probe assert reports it.
                string lockFile = Path.Combine(Path.GetTempPath(), "DataSynchronizer.lock");
                for (int i = 0; i < 100 && !(File.Exists(lockFile) && File.ReadAllText(lockFile) == second.Id.ToString()); i++)
                {
                    Thread.Sleep(200);
                }
                using (ProcessLock probe = new ProcessLock("DataSynchronizer"))
                {
                    Assert.True(probe.AlreadyExists);
                }
                Assert.False(second.HasExited);
            }
            finally
            {
                // The child is killed and awaited in finally so that it cannot keep holding the
                // lock into later tests.
                second.Kill();
                second.WaitForExit();
            }
        }

        [Fact]
        public void LoginSavesOnlyCredentialsTheServerAccepts()
        {
            using (ServerStandIn server = new ServerStandIn())
            {
                // Seeding "nobody"/"none" lets the asserts tell whether a failed login overwrote
                // the saved credentials.
                TestEnvironment.SaveSettings(server.Url, "nobody", "none");
                Gui.Run(() => new LoginForm(new List<string>() { "nobody", null }).ShowDialog(), form =>
                {
                    Assert.Equal("nobody", Gui.Find<TextBox>(form, "usernameInput").Text);
                    Assert.True(Gui.Find<TextBox>(form, "passwordInput").UseSystemPasswordChar);
                    // The form opens with a username but a null password, so this first click must
                    // raise "You must provide a password."; the wrong password after it raises
                    // "Login Failed" and must leave the saved name unchanged.
                    Gui.Click(form, "loginButton");
                    Gui.SetText(form, "usernameInput", ServerStandIn.USER);
                    Gui.SetText(form, "passwordInput", "wrong");
                    Gui.Click(form, "loginButton");
                    Assert.Equal("nobody", CredentialUtil.GetCredentialsFromRegistry()[0]);
                    Gui.SetText(form, "passwordInput", ServerStandIn.PASSWORD);
                    Gui.Click(form, "loginButton");
                }, Gui.Message("Invalid Login", "You must provide a password."),
                    Gui.Message("Login Failed", "Invalid username or password."));

                // Only the last click, with the right password, may save, and it stores the
                // username and password in that order.
                Assert.Equal(new List<string>() { ServerStandIn.USER, ServerStandIn.PASSWORD }, CredentialUtil.GetCredentialsFromRegistry());
            }
        }

        [Fact]
        public void SettingsAreCheckedBeforeTheyAreSavedAndAboutShowsTheServer()
        {
            using (ServerStandIn server = new ServerStandIn("--server-version", "9.4.2"))
            {
                // The seeded URL is one the test never serves, and the seeded user is wrong, so
                // any saved value after the script must have come from a successful check.
                TestEnvironment.SaveSettings("http://127.0.0.1:9", "nobody", "none");
                Gui.Run(() => new SettingsForm().ShowDialog(), form =>
                {
                    Assert.Equal("Microsoft Office 12.0 Access Database Engine OLE DB Provider", Gui.Find<Label>(form, "providerLabel").Text);
                    ComboBox typeGuessRows = Gui.Find<ComboBox>(form, "typeGuessRows");
                    Assert.Equal("First 8 rows", typeGuessRows.Text);
                    // Selecting the third entry must be stored as typeguessrows 3 by the final
                    // save.
                    typeGuessRows.SelectedIndex = 2;
                    Gui.SetText(form, "serverUrlInput", server.Url);
                    Gui.SetText(form, "usernameInput", ServerStandIn.USER);
                    Gui.SetText(form, "passwordInput", "wrong");
                    // About with unsaved changes first asks to save (answered Yes), then warns
                    // about plain HTTP, then the wrong password fails with "Invalid Settings", so
                    // the registry still holds "nobody".
                    Gui.Click(form, "aboutButton");
                    Assert.Equal("nobody", RegUtil.GetRegistryValue(RegUtil.RV_USERNAME));
                    Gui.SetText(form, "passwordInput", ServerStandIn.PASSWORD);
                    // The second try passes the same two prompts, saves the URL and opens the
                    // about dialog, which must show client version 2.0, the server URL and version
                    // 9.4.2.
                    Gui.Click(form, "aboutButton");
                    Assert.Equal(server.Url, RegUtil.GetRegistryValue(RegUtil.RV_URL));
                    // Declining the plain-HTTP warning keeps the dialog open and saves nothing.
                    Gui.SetText(form, "serverUrlInput", server.Url.Replace("127.0.0.1", "localhost"));
                    Gui.Click(form, "saveButton");
                    Assert.True(form.Visible);
                    Assert.Equal(server.Url, RegUtil.GetRegistryValue(RegUtil.RV_URL));
                    Gui.SetText(form, "serverUrlInput", server.Url);
                    // Saving the URL that is already stored has no dialog left in the list, so
                    // this save must go through without a further warning and close the form.
                    Gui.Click(form, "saveButton");
                }, Gui.Message("Saving Changes", "must be saved", DialogResult.Yes),
                    Gui.Message("Security Warning", "HTTPS"),
                    Gui.Message("Invalid Settings", "Invalid username or password."),
                    Gui.Message("Saving Changes", "must be saved", DialogResult.Yes),
                    Gui.Message("Security Warning", "HTTPS"),
                    about =>
                    {
                        Assert.Equal("Client version: 2.0", Gui.Find<Label>(about, "clientVersionLabel").Text);
                        Assert.Equal("Server: " + server.Url, Gui.Find<Label>(about, "serverUrlLabel").Text);
                        Assert.Equal("Server version: 9.4.2", Gui.Find<Label>(about, "serverVersionLabel").Text);
                        Gui.Click(about, "okButton");
                    }, Gui.Message("Security Warning", "HTTPS", DialogResult.Cancel));

                Assert.Equal(ServerStandIn.USER, RegUtil.GetRegistryValue(RegUtil.RV_USERNAME));
                // The password is stored encrypted under RV_ENCRYPTED_PASSWORD and is read back
                // through CryptoUtil.DecryptToString.
                Assert.Equal(ServerStandIn.PASSWORD, CryptoUtil.DecryptToString((byte[])RegUtil.GetRegistryValue(RegUtil.RV_ENCRYPTED_PASSWORD)));
                Assert.Equal(3, MiscUtil.GetAceExcelEngineSettings()["typeguessrows"]);
            }
        }
    }
}
