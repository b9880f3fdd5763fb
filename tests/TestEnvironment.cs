using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using welsaRio.Util;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace welsaRio.Tests
{
    /// <summary>
    /// The machine the tests run on: the registry (HKLM through MONO_REGISTRY_PATH; HKCU through
    /// the HOME of test.runsettings), the task store and TEMP in a folder of this run, the
    /// stand-ins' folder on PATH and out/, the programs' folder, as the working directory, as the
    /// README's start commands have it.
    /// </summary>
    static class TestEnvironment
    {
        public static readonly string OutDir;
        public static readonly string Root;

        static TestEnvironment()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "out", "cmduploader.exe")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            OutDir = Path.Combine(dir, "out");
            Root = Path.Combine(Path.GetTempPath(), "welsaRio-tests", "run" + Process.GetCurrentProcess().Id);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Directory.CreateDirectory(Path.Combine(Root, "registry")).FullName);
            Environment.SetEnvironmentVariable("TASK_SCHEDULER_ROOT", Path.Combine(Root, "tasks"));
            Environment.SetEnvironmentVariable("TEMP", Directory.CreateDirectory(Path.Combine(Root, "temp")).FullName);
            Environment.SetEnvironmentVariable("PATH", Path.Combine(dir, "stubs", "bin") + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            Environment.CurrentDirectory = OutDir;
        }

        public static void Init()
        {
        }

        public static string NewFolder(string name)
        {
            return Directory.CreateDirectory(Path.Combine(Root, name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8))).FullName;
        }

        /// <summary>
        /// Saves the server URL and the credentials as the settings screen does, and writes them
        /// to disk at once: Mono keeps registry changes in memory for a few seconds, and the
        /// programs started next read the disk.
        /// </summary>
        public static void SaveSettings(string url, string user, string password)
        {
            RegUtil.SetRegistryValue(RegUtil.RV_URL, url);
            CredentialUtil.SaveCredentialsToRegistry(user, password);
            FlushRegistry();
        }

        public static void FlushRegistry()
        {
            // Not closed: under Mono, closing one handle of a key breaks the program's others.
            Registry.LocalMachine.CreateSubKey(@"Software\" + RegUtil.IDB_KEY + @"\" + RegUtil.APP_KEY).Flush();
        }

        public static int Run(string program, out string output, string workingDirectory, params string[] args)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", Quote(Path.Combine(OutDir, program)) + " " + String.Join(" ", args.Select(Quote)));
            info.WorkingDirectory = workingDirectory ?? OutDir;
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            using (Process process = Process.Start(info))
            {
                string error = null;
                Thread errorReader = new Thread(() => error = process.StandardError.ReadToEnd());
                errorReader.Start();
                output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(120000), program + " did not end");
                errorReader.Join();
                output += error;
                return process.ExitCode;
            }
        }

        /// <summary>
        /// A local port that nothing listens on now.
        /// </summary>
        public static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public static string Quote(string arg)
        {
            return "\"" + arg.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }
    }

    /// <summary>
    /// The welsaRio server stand-in on a free local port, with one user, alice.
    /// </summary>
    sealed class ServerStandIn : IDisposable
    {
        public const string USER = "alice";
        public const string PASSWORD = "s3cret";
        public readonly string Url;
        public readonly string UploadDir;
        private readonly Process process;

        public ServerStandIn(params string[] settings)
        {
            int port = TestEnvironment.FreePort();
            Url = "http://127.0.0.1:" + port;
            UploadDir = Path.Combine(TestEnvironment.NewFolder("server"), "uploads");
            List<string> args = new List<string>() { "--port", port.ToString(), "--user", USER + ":" + PASSWORD, "--uploads", UploadDir };
            args.AddRange(settings);
            ProcessStartInfo info = new ProcessStartInfo("mono", String.Join(" ", new[] { Path.Combine(TestEnvironment.OutDir, "WelsaRioServer.exe") }.Concat(args).Select(TestEnvironment.Quote)));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            process = Process.Start(info);
            Assert.StartsWith("Listening", process.StandardOutput.ReadLine());
            new Thread(() => process.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
        }

        public string Uploaded(string name)
        {
            return Path.Combine(UploadDir, name);
        }

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
        }
    }

    /// <summary>
    /// Drives the desktop program's forms as a user would: each modal form that opens is handed to
    /// the next handler, which fills it in and clicks its buttons. Everything runs on one UI
    /// thread for the whole run, as in the program: Mono's WinForms posts some messages, such as
    /// Application.Exit's quit, to the first thread that used it.
    /// </summary>
    static class Gui
    {
        private static readonly System.Collections.Concurrent.BlockingCollection<System.Action> work = new System.Collections.Concurrent.BlockingCollection<System.Action>();

        static Gui()
        {
            Thread thread = new Thread(() =>
            {
                foreach (System.Action item in work.GetConsumingEnumerable())
                {
                    item();
                }
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(System.Action action, params Action<Form>[] handlers)
        {
            Exception error = null;
            Queue<Action<Form>> queue = new Queue<Action<Form>>(handlers);
            ManualResetEvent done = new ManualResetEvent(false);
            work.Add(() =>
            {
                HashSet<Form> seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer() { Interval = 100 };
                timer.Tick += (sender, e) =>
                {
                    Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible && !seen.Contains(f));
                    if (form == null)
                    {
                        return;
                    }
                    seen.Add(form);
                    Action<Form> handler = queue.Count > 0 ? queue.Dequeue() : f => { throw new Exception("Unexpected window \"" + f.Text + "\": " + MessageText(f)); };
                    form.BeginInvoke(new System.Action(() =>
                    {
                        try
                        {
                            handler(form);
                        }
                        catch (Exception e2)
                        {
                            error = error ?? e2;
                            form.Close();
                        }
                    }));
                };
                timer.Start();
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    error = error ?? e;
                }
                timer.Stop();
                timer.Dispose();
                // Closed dialogs stay open forms until they are disposed.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    form.Dispose();
                }
                done.Set();
            });
            Assert.True(done.WaitOne(180000), "The window test did not end.");
            if (error != null)
            {
                throw new Exception("Window test failed: " + error.Message, error);
            }
            Assert.True(queue.Count == 0, queue.Count + " expected window(s) did not open.");
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static void Click(Control parent, string name)
        {
            Find<Button>(parent, name).PerformClick();
        }

        /// <summary>
        /// Raises a control's Click, as a mouse click does (a LinkLabel has no PerformClick).
        /// </summary>
        public static void RaiseClick(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        public static void SetText(Control parent, string name, string text)
        {
            Find<Control>(parent, name).Text = text;
        }

        /// <summary>
        /// The text of a message box; Mono's message box keeps it in a field of its form.
        /// </summary>
        public static string MessageText(Form form)
        {
            FieldInfo field = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return field != null ? (string)field.GetValue(form) : form.Text;
        }

        /// <summary>
        /// A handler that checks a message box's caption and text and answers it.
        /// </summary>
        public static Action<Form> Message(string caption, string textPart, DialogResult answer = DialogResult.OK)
        {
            return form =>
            {
                Assert.True(caption == form.Text && MessageText(form).Contains(textPart), form.Text + ": " + MessageText(form));
                form.DialogResult = answer;
            };
        }

        /// <summary>
        /// A tool strip or menu item of the control, by name, however deep in the drop-downs.
        /// </summary>
        public static ToolStripItem MenuItem(Control parent, string name)
        {
            IEnumerable<ToolStrip> strips = parent.Controls.Find("toolStrip", true).OfType<ToolStrip>();
            return strips.SelectMany(strip => Items(strip.Items)).First(item => item.Name == name);
        }

        private static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                yield return item;
                if (item is ToolStripDropDownItem)
                {
                    foreach (ToolStripItem child in Items(((ToolStripDropDownItem)item).DropDownItems))
                    {
                        yield return child;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the list view's context menu, as a right click does, and clicks the item; Mono
        /// raises the menu's ItemClicked only for a mouse click, so it is raised here.
        /// </summary>
        public static void ClickContextMenuItem(Control parent, string text)
        {
            ContextMenuStrip menu = Find<ListView>(parent, "listView1").ContextMenuStrip;
            menu.Show(parent, new System.Drawing.Point(10, 30));
            ToolStripItem item = menu.Items.Cast<ToolStripItem>().First(i => i.Text == text);
            typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(menu, new object[] { new ToolStripItemClickedEventArgs(item) });
        }

        /// <summary>
        /// Answers Mono's open or save file dialog with the file name.
        /// </summary>
        public static Action<Form> ChooseFile(string fileName)
        {
            return form =>
            {
                form.Controls.OfType<ComboBox>().First(box => box.GetType() == typeof(ComboBox) && !box.Text.Contains("(*")).Text = fileName;
                form.Controls.OfType<Button>().First(button => button.Text == "Save" || button.Text == "Open").PerformClick();
            };
        }

        /// <summary>
        /// Hosts the control in a shown window, as the main window holds it.
        /// </summary>
        public static Form Host(Control control)
        {
            Form host = new Form() { Size = new System.Drawing.Size(1100, 400) };
            control.Dock = DockStyle.Fill;
            host.Controls.Add(control);
            host.Show();
            return host;
        }
    }
}
