/*
 * Drives the ScheduledUploadList window, bound to a TaskService, through its menus and answers
 * each form, message and dialog it opens with handlers listed in the order they appear. After each
 * menu action, the test reads the task back from a fresh TaskService and compares it with the list
 * rows. That check covers registration, running, the trigger, enabling, export, deletion and the
 * periodic refresh. The constructor deletes all registered tasks, so every test starts with an
 * empty list and Single calls see only its own tasks.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32.TaskScheduler;
using welsaRio.DataSynchronizer.gui;
using welsaRio.Util;
using Xunit;

namespace welsaRio.Tests
{
    /// <summary>
    /// Scheduled uploads through ScheduledUploadList as the main window holds it, with the
    /// scheduler, script host and server stand-ins.
    /// </summary>
    public class ScheduledUploadTests : IDisposable
    {
        private readonly ServerStandIn server;
        private readonly string folder;

        public ScheduledUploadTests()
        {
            TestEnvironment.Init();
            server = new ServerStandIn();
            TestEnvironment.SaveSettings(server.Url, ServerStandIn.USER, ServerStandIn.PASSWORD);
            folder = TestEnvironment.NewFolder("scheduled");
            using (TaskService ts = new TaskService())
            {
                TaskUtil.DeleteTasks(ts);
            }
        }

        public void Dispose()
        {
            server.Dispose();
        }

        /// <summary>
        /// Reads the task through a new TaskService, so it reports what the scheduler holds rather
        /// than what the list shows. The delete test expects null once no task has the name.
        /// </summary>
        private static Task RegisteredTask(string name)
        {
            using (TaskService ts = new TaskService())
            {
                return TaskUtil.GetTask(ts, name);
            }
        }

        /// <summary>
        /// Hands the window's inner listView1 to the check, so assertions run against the rows
        /// exactly as displayed.
        /// </summary>
        private static void InList(ScheduledUploadList list, Action<ListView> check)
        {
            check(Gui.Find<ListView>(list, "listView1"));
        }

        [Fact]
        public void ScheduledUploadRunsAndIsEditedFromTheList()
        {
            // The task is registered under the workbook's file name, and the Guid keeps that name
            // unique to this run.
            string book = ImmediateUploadTests.MakeWorkbook(folder, "book-" + Guid.NewGuid().ToString("N") + ".xlsx");
            string name = Path.GetFileName(book);
            string export = Path.Combine(folder, "export.xml");
            Gui.Run(() =>
            {
                using (TaskService ts = new TaskService())
                {
                    ScheduledUploadList list = new ScheduledUploadList();
                    using (Gui.Host(list))
                    {
                        list.Service = ts;
                        Gui.MenuItem(list, "excelFileToolStripMenuItem").PerformClick();
                        // Uploading from the form registers a task named after the file, with
                        // exactly one trigger whose start is at hour 17.
                        Trigger trigger = RegisteredTask(name).Definition.Triggers.Single();
                        Assert.Equal(17, trigger.StartBoundary.Hour);
                        InList(list, rows =>
                        {
                            // The row has seven columns: the name twice, the type text, the state
                            // and the trigger text, then two columns that stay empty until the
                            // task has run. Index 6 later holds the run result.
                            Assert.Equal(new[] { name, name, "Excel Workbook", "Enabled", trigger.ToString(), "", "" },
                                rows.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
                            Assert.True(rows.Items[0].Selected);
                        });

                        // Upload runs the task at once. The scheduler then reports result 0, the
                        // message text comes from GetRunResultMessage(0), and column 6 shows the
                        // result read from the status file.
                        Gui.MenuItem(list, "uploadMenuItem").PerformClick();
                        Assert.Equal(0, RegisteredTask(name).LastTaskResult);
                        InList(list, rows => Assert.Equal(TaskUtil.GetRunResultFromStatusFile(name), rows.Items[0].SubItems[6].Text));
                        Assert.StartsWith("The workbook extract", TaskUtil.GetRunResultFromStatusFile(name));

                        // The schedule dialog is titled with the file name. Choosing daily there
                        // leaves one trigger, and it is a DailyTrigger.
                        Gui.MenuItem(list, "scheduleMenuItem").PerformClick();
                        Assert.IsType<DailyTrigger>(RegisteredTask(name).Definition.Triggers.Single());

                        // Disable toggles the task: the menu text turns to Enable and column 3 to
                        // Disabled. The second click enables the task again.
                        Gui.MenuItem(list, "disableMenuItem").PerformClick();
                        Assert.False(RegisteredTask(name).Enabled);
                        Assert.Equal("Enable", Gui.MenuItem(list, "disableMenuItem").Text);
                        InList(list, rows => Assert.Equal("Disabled", rows.Items[0].SubItems[3].Text));
                        Gui.MenuItem(list, "disableMenuItem").PerformClick();
                        Assert.True(RegisteredTask(name).Enabled);

                        // Export writes the task to the path answered in the file dialog, which is
                        // the last handler.
                        Gui.MenuItem(list, "exportMenuItem").PerformClick();
                    }
                }
            }, form =>
            {
                Assert.IsType<ScheduledUploadForm>(form);
                Gui.Click(form, "uploadButton");
                Gui.SetText(form, "fileInput", book);
                Gui.Click(form, "uploadButton");
            }, Gui.Message("No File", "choose a file"),
                Gui.Message("Upload Successful", ErrorUtil.GetRunResultMessage(0)),
                dialog =>
                {
                    Assert.Equal("Schedule - " + name, dialog.Text);
                    Gui.Find<RadioButton>(dialog, "dailyRadioButton").Checked = true;
                    Gui.Click(dialog, "okButton");
                },
                Gui.ChooseFile(export));

            // The export equals the task's XML and contains DaysInterval, the daily-trigger
            // element of Task Scheduler XML, so it reflects the schedule chosen above.
            Assert.Equal(RegisteredTask(name).Xml, File.ReadAllText(export));
            Assert.Contains("DaysInterval", File.ReadAllText(export));
        }

        [Fact]
        public void DeletingATextTaskRemovesItsConfig()
        {
            // The Guid-based name keeps both the task name and the config file to this test alone.
            string text = Path.Combine(folder, "rows-" + Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllText(text, "a,1\n");
            string configFile = MiscUtil.GetFullConfigFileName(text);
            Gui.Run(() =>
            {
                using (TaskService ts = new TaskService())
                {
                    ScheduledUploadList list = new ScheduledUploadList();
                    using (Gui.Host(list))
                    {
                        list.Service = ts;
                        // The text form takes the file, then the config form is saved with its
                        // defaults. The task is registered as type text, its config file exists,
                        // and configure is available for the selected row.
                        Gui.MenuItem(list, "textFileToolStripMenuItem").PerformClick();
                        Assert.Equal("text", TaskUtil.GetFileType(RegisteredTask(Path.GetFileName(text))));
                        Assert.True(File.Exists(configFile));
                        Assert.True(Gui.MenuItem(list, "configureMenuItem").Enabled);

                        // Delete asks for confirmation, which the last handler answers with Yes;
                        // the row then disappears from the list.
                        Gui.MenuItem(list, "deleteMenuItem").PerformClick();
                        InList(list, rows => Assert.Empty(rows.Items));

                        // A task that another program registers shows at the next timed refresh.
                        string other = ImmediateUploadTests.MakeWorkbook(folder, "other.xlsx");
                        // This task is registered through a separate TaskService, not through the
                        // list, so only a refresh can bring it into the rows.
                        TaskUtil.CreateAndRegisterIdbTask(new TaskService(), other, "excel");
                        // The refresh timer is private and is read by reflection. Its interval is
                        // 60000 ms, one minute.
                        System.Windows.Forms.Timer timer = (System.Windows.Forms.Timer)typeof(ScheduledUploadList)
                            .GetField("refreshTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(list);
                        Assert.Equal(60000, timer.Interval);
                        // Invoking OnTick by reflection fires one tick at once instead of waiting
                        // the minute. Afterwards the list holds only other.xlsx, because the
                        // deleted task does not come back.
                        typeof(System.Windows.Forms.Timer).GetMethod("OnTick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(timer, new object[] { EventArgs.Empty });
                        InList(list, rows => Assert.Equal("other.xlsx", rows.Items.Cast<ListViewItem>().Single().Text));
                    }
                }
            }, form =>
            {
                Assert.IsType<ScheduledTextUploadForm>(form);
                Gui.SetText(form, "fileInput", text);
                Gui.Click(form, "uploadButton");
            }, form => Gui.Click(form, "saveButton"),
                Gui.Message("Delete Scheduled Upload", Path.GetFileName(text), DialogResult.Yes));

            // After Run returns, the task is unregistered and its config file is gone.
            Assert.Null(RegisteredTask(Path.GetFileName(text)));
            Assert.False(File.Exists(configFile));
        }
    }
}
