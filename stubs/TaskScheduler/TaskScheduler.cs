// Stand-in for the Windows Task Scheduler and its managed wrapper (Microsoft.Win32.TaskScheduler),
// which do not exist on Linux/Mono. It has only the members the uploader calls. Folders are
// directories and each task is an XML definition file plus a run-state file, under the folder named
// by the TASK_SCHEDULER_ROOT environment variable (default: ~/.local/share/TaskScheduler), so a task
// registered by one process is seen by another. Run() starts the task's ExecAction program; the
// triggers are stored and described but nothing fires them on their own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Microsoft.Win32.TaskScheduler
{
    public enum TaskState { Unknown, Disabled, Queued, Ready, Running }

    public enum TaskRunLevel { LUA, Highest }

    [Flags]
    public enum DaysOfTheWeek : short
    {
        Sunday = 1, Monday = 2, Tuesday = 4, Wednesday = 8, Thursday = 16, Friday = 32, Saturday = 64
    }

    public sealed class TaskService : IDisposable
    {
        internal readonly string StoreRoot;

        public TaskService()
        {
            string root = Environment.GetEnvironmentVariable("TASK_SCHEDULER_ROOT");
            if (String.IsNullOrWhiteSpace(root))
            {
                root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TaskScheduler");
            }
            StoreRoot = Directory.CreateDirectory(root).FullName;
        }

        public TaskFolder RootFolder
        {
            get { return new TaskFolder(this, StoreRoot, "\\"); }
        }

        public TaskDefinition NewTask()
        {
            return new TaskDefinition();
        }

        /// <summary>
        /// This does nothing here, unlike the library's TaskService, which releases its connection
        /// to the Task Scheduler service when disposed.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public sealed class TaskFolder
    {
        private readonly TaskService service;
        private readonly string dir;

        internal TaskFolder(TaskService service, string dir, string name)
        {
            this.service = service;
            this.dir = dir;
            Name = name;
        }

        public string Name { get; private set; }

        public TaskFolderCollection SubFolders
        {
            get
            {
                return new TaskFolderCollection(Directory.GetDirectories(dir).OrderBy(d => d, StringComparer.Ordinal)
                    .Select(d => new TaskFolder(service, d, System.IO.Path.GetFileName(d))).ToList());
            }
        }

        /// <summary>
        /// The sddlForm argument is ignored in this stub; the library applies it as the new
        /// folder's security descriptor.
        /// </summary>
        public TaskFolder CreateFolder(string subFolderName, string sddlForm = null)
        {
            string sub = System.IO.Path.Combine(dir, subFolderName);
            if (Directory.Exists(sub))
            {
                throw new IOException("Cannot create a folder that already exists: " + subFolderName);
            }
            Directory.CreateDirectory(sub);
            return new TaskFolder(service, sub, subFolderName);
        }

        /// <summary>
        /// Like the real scheduler, a folder that still holds tasks or folders is not deleted.
        /// </summary>
        public void DeleteFolder(string subFolderName)
        {
            Directory.Delete(System.IO.Path.Combine(dir, subFolderName), false);
        }

        public TaskCollection GetTasks(Regex filter = null)
        {
            List<Task> tasks = new List<Task>();
            foreach (string file in Directory.GetFiles(dir, "*" + Task.DefinitionExtension).OrderBy(f => f, StringComparer.Ordinal))
            {
                string name = System.IO.Path.GetFileName(file);
                name = name.Substring(0, name.Length - Task.DefinitionExtension.Length);
                if (filter == null || filter.IsMatch(name))
                {
                    tasks.Add(new Task(System.IO.Path.Combine(dir, name), name));
                }
            }
            return new TaskCollection(tasks);
        }

        public void DeleteTask(string name)
        {
            string basePath = System.IO.Path.Combine(dir, name);
            if (!File.Exists(basePath + Task.DefinitionExtension))
            {
                throw new FileNotFoundException("The task " + name + " does not exist.");
            }
            File.Delete(basePath + Task.DefinitionExtension);
            File.Delete(basePath + Task.StateExtension);
        }

        /// <summary>
        /// A task of the same name is replaced; its run history is kept.
        /// </summary>
        public Task RegisterTaskDefinition(string path, TaskDefinition definition)
        {
            string basePath = System.IO.Path.Combine(dir, path);
            File.WriteAllText(basePath + Task.DefinitionExtension, definition.XmlText);
            return new Task(basePath, path);
        }
    }

    public sealed class TaskFolderCollection : IEnumerable<TaskFolder>
    {
        private readonly List<TaskFolder> folders;

        internal TaskFolderCollection(List<TaskFolder> folders)
        {
            this.folders = folders;
        }

        public IEnumerator<TaskFolder> GetEnumerator() { return folders.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public sealed class TaskCollection : IEnumerable<Task>
    {
        private readonly List<Task> tasks;

        internal TaskCollection(List<Task> tasks)
        {
            this.tasks = tasks;
        }

        public int Count { get { return tasks.Count; } }

        public Task this[int index] { get { return tasks[index]; } }

        public IEnumerator<Task> GetEnumerator() { return tasks.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>
    /// A registered task. Its definition is read once, so changes to it are kept until the task is
    /// registered again; the run state is read from the store on every call.
    /// </summary>
    public class Task
    {
        internal const string DefinitionExtension = ".xml";
        internal const string StateExtension = ".state";
        private const int SCHED_S_TASK_RUNNING = 0x41301;
        private const int SCHED_S_TASK_HAS_NOT_RUN = 0x41303;
        private static readonly object stateLock = new object();

        private readonly string basePath;
        private TaskDefinition definition;

        internal Task(string basePath, string name)
        {
            this.basePath = basePath;
            Name = name;
        }

        public string Name { get; private set; }

        public TaskDefinition Definition
        {
            get
            {
                if (definition == null)
                {
                    definition = TaskDefinition.FromXml(File.ReadAllText(basePath + DefinitionExtension));
                }
                return definition;
            }
        }

        /// <summary>
        /// This is read-only here; the library's Task.Enabled can also be set, which changes the
        /// registered task.
        /// </summary>
        public bool Enabled { get { return Definition.Settings.Enabled; } }

        public string Xml { get { return File.ReadAllText(basePath + DefinitionExtension); } }

        public TaskState State
        {
            // Only Running, Ready or Disabled come out of this stub; the library can also report
            // Queued or Unknown for a task.
            get
            {
                if (ReadState().Item3)
                {
                    return TaskState.Running;
                }
                return Enabled ? TaskState.Ready : TaskState.Disabled;
            }
        }

        public DateTime LastRunTime { get { return ReadState().Item1; } }

        public int LastTaskResult { get { return ReadState().Item2; } }

        /// <summary>
        /// Starts the ExecAction's program with its arguments and returns at once; the exit code
        /// becomes LastTaskResult when the program ends.
        /// </summary>
        public RunningTask Run()
        {
            // Only the last ExecAction is started here, and the Enabled and battery settings are
            // not checked; the library hands the run to the Task Scheduler, which carries out all
            // of the task's actions. A task with no ExecAction throws here.
            ExecAction action = Definition.Actions.OfType<ExecAction>().Last();
            ProcessStartInfo info = new ProcessStartInfo(action.Path, action.Arguments ?? "");
            info.UseShellExecute = false;
            DateTime started = DateTime.Now;
            WriteState(started, SCHED_S_TASK_RUNNING, true);
            Process process = Process.Start(info);
            System.Threading.Thread waiter = new System.Threading.Thread(() =>
            {
                process.WaitForExit();
                WriteState(started, process.ExitCode, false);
            });
            waiter.IsBackground = true;
            waiter.Start();
            return new RunningTask(basePath, Name);
        }

        private Tuple<DateTime, int, bool> ReadState()
        {
            lock (stateLock)
            {
                string file = basePath + StateExtension;
                if (!File.Exists(file))
                {
                    return Tuple.Create(DateTime.MinValue, SCHED_S_TASK_HAS_NOT_RUN, false);
                }
                string[] fields = File.ReadAllText(file).Split('|');
                return Tuple.Create(new DateTime(Int64.Parse(fields[0])), Int32.Parse(fields[1]), Boolean.Parse(fields[2]));
            }
        }

        private void WriteState(DateTime lastRunTime, int lastResult, bool running)
        {
            lock (stateLock)
            {
                File.WriteAllText(basePath + StateExtension, lastRunTime.Ticks + "|" + lastResult + "|" + running);
            }
        }
    }

    public sealed class RunningTask : Task
    {
        internal RunningTask(string basePath, string name) : base(basePath, name)
        {
        }
    }

    public sealed class TaskRegistrationInfo
    {
        public string Description { get; set; }
    }

    public sealed class TaskSettings
    {
        public bool Enabled { get; set; } = true;
        public bool DisallowStartIfOnBatteries { get; set; } = true;
        public bool StopIfGoingOnBatteries { get; set; } = true;
        public bool WakeToRun { get; set; }
    }

    public sealed class TaskPrincipal
    {
        public TaskRunLevel RunLevel { get; set; }
    }

    public sealed class TaskDefinition
    {
        private static readonly XNamespace ns = "http://schemas.microsoft.com/windows/2004/02/mit/task";

        public TaskRegistrationInfo RegistrationInfo { get; } = new TaskRegistrationInfo();
        public TaskSettings Settings { get; } = new TaskSettings();
        public TaskPrincipal Principal { get; } = new TaskPrincipal();
        public TriggerCollection Triggers { get; } = new TriggerCollection();
        public ActionCollection Actions { get; } = new ActionCollection();
        public string Data { get; set; }

        /// <summary>
        /// The definition in the Task Scheduler's XML schema.
        /// </summary>
        public string XmlText
        {
            get
            {
                XElement task = new XElement(ns + "Task", new XAttribute("version", "1.2"),
                    new XElement(ns + "RegistrationInfo", new XElement(ns + "Description", RegistrationInfo.Description)),
                    new XElement(ns + "Triggers", Triggers.Select(t => t.ToXml(ns))),
                    new XElement(ns + "Principals", new XElement(ns + "Principal", new XAttribute("id", "Author"),
                        new XElement(ns + "RunLevel", Principal.RunLevel == TaskRunLevel.Highest ? "HighestAvailable" : "LeastPrivilege"))),
                    new XElement(ns + "Settings",
                        new XElement(ns + "DisallowStartIfOnBatteries", Settings.DisallowStartIfOnBatteries),
                        new XElement(ns + "StopIfGoingOnBatteries", Settings.StopIfGoingOnBatteries),
                        new XElement(ns + "Enabled", Settings.Enabled),
                        new XElement(ns + "WakeToRun", Settings.WakeToRun)),
                    new XElement(ns + "Data", Data),
                    new XElement(ns + "Actions", new XAttribute("Context", "Author"),
                        Actions.OfType<ExecAction>().Select(a => new XElement(ns + "Exec",
                            new XElement(ns + "Command", a.Path), new XElement(ns + "Arguments", a.Arguments)))));
                return new XDeclaration("1.0", "UTF-16", null) + Environment.NewLine + task;
            }
        }

        internal static TaskDefinition FromXml(string xml)
        {
            XElement task = XDocument.Parse(xml).Root;
            TaskDefinition td = new TaskDefinition();
            td.RegistrationInfo.Description = (string)task.Element(ns + "RegistrationInfo").Element(ns + "Description");
            td.Principal.RunLevel = (string)task.Descendants(ns + "RunLevel").First() == "HighestAvailable" ? TaskRunLevel.Highest : TaskRunLevel.LUA;
            XElement settings = task.Element(ns + "Settings");
            td.Settings.DisallowStartIfOnBatteries = (bool)settings.Element(ns + "DisallowStartIfOnBatteries");
            td.Settings.StopIfGoingOnBatteries = (bool)settings.Element(ns + "StopIfGoingOnBatteries");
            td.Settings.Enabled = (bool)settings.Element(ns + "Enabled");
            td.Settings.WakeToRun = (bool)settings.Element(ns + "WakeToRun");
            td.Data = (string)task.Element(ns + "Data");
            foreach (XElement trigger in task.Element(ns + "Triggers").Elements())
            {
                td.Triggers.Add(Trigger.FromXml(trigger, ns));
            }
            foreach (XElement exec in task.Element(ns + "Actions").Elements(ns + "Exec"))
            {
                td.Actions.Add(new ExecAction((string)exec.Element(ns + "Command"), (string)exec.Element(ns + "Arguments")));
            }
            return td;
        }
    }

    public sealed class TriggerCollection : IEnumerable<Trigger>
    {
        private readonly List<Trigger> triggers = new List<Trigger>();

        public int Count { get { return triggers.Count; } }

        public Trigger this[int index] { get { return triggers[index]; } }

        public Trigger Add(Trigger trigger)
        {
            triggers.Add(trigger);
            return trigger;
        }

        public void Clear() { triggers.Clear(); }

        public IEnumerator<Trigger> GetEnumerator() { return triggers.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public sealed class ActionCollection : IEnumerable<Action>
    {
        private readonly List<Action> actions = new List<Action>();

        public Action Add(Action action)
        {
            actions.Add(action);
            return action;
        }

        public IEnumerator<Action> GetEnumerator() { return actions.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public abstract class Action
    {
    }

    public sealed class ExecAction : Action
    {
        public ExecAction(string path, string arguments = null)
        {
            Path = path;
            Arguments = arguments;
        }

        public string Path { get; set; }
        public string Arguments { get; set; }
    }

    public abstract class Trigger
    {
        public DateTime StartBoundary { get; set; }

        protected string StartTime { get { return StartBoundary.ToString("t", CultureInfo.CurrentCulture); } }

        protected string StartDate { get { return StartBoundary.ToString("d", CultureInfo.CurrentCulture); } }

        internal XElement ToXml(XNamespace ns)
        {
            XElement element = new XElement(ns + (this is TimeTrigger ? "TimeTrigger" : "CalendarTrigger"),
                new XElement(ns + "StartBoundary", StartBoundary.ToString("s", CultureInfo.InvariantCulture)));
            if (this is DailyTrigger)
            {
                element.Add(new XElement(ns + "ScheduleByDay", new XElement(ns + "DaysInterval", ((DailyTrigger)this).DaysInterval)));
            }
            else if (this is WeeklyTrigger)
            {
                WeeklyTrigger weekly = (WeeklyTrigger)this;
                element.Add(new XElement(ns + "ScheduleByWeek", new XElement(ns + "WeeksInterval", weekly.WeeksInterval),
                    new XElement(ns + "DaysOfWeek", Enum.GetValues(typeof(DaysOfTheWeek)).Cast<DaysOfTheWeek>()
                        .Where(d => (weekly.DaysOfWeek & d) != 0).Select(d => new XElement(ns + d.ToString())))));
            }
            return element;
        }

        internal static Trigger FromXml(XElement element, XNamespace ns)
        {
            Trigger trigger;
            XElement byDay = element.Element(ns + "ScheduleByDay");
            XElement byWeek = element.Element(ns + "ScheduleByWeek");
            if (byDay != null)
            {
                trigger = new DailyTrigger((short)(int)byDay.Element(ns + "DaysInterval"));
            }
            else if (byWeek != null)
            {
                DaysOfTheWeek days = 0;
                foreach (XElement day in byWeek.Element(ns + "DaysOfWeek").Elements())
                {
                    days |= (DaysOfTheWeek)Enum.Parse(typeof(DaysOfTheWeek), day.Name.LocalName);
                }
                trigger = new WeeklyTrigger(days, (short)(int)byWeek.Element(ns + "WeeksInterval"));
            }
            else
            {
                trigger = new TimeTrigger();
            }
            trigger.StartBoundary = DateTime.Parse((string)element.Element(ns + "StartBoundary"), CultureInfo.InvariantCulture);
            return trigger;
        }
    }

    public sealed class TimeTrigger : Trigger
    {
        /// <summary>
        /// These descriptions are fixed English text in this stub, while the library builds its
        /// trigger descriptions from localized resources.
        /// </summary>
        public override string ToString()
        {
            return "At " + StartTime + " on " + StartDate;
        }
    }

    public sealed class DailyTrigger : Trigger
    {
        public DailyTrigger(short daysInterval = 1)
        {
            DaysInterval = daysInterval;
        }

        public short DaysInterval { get; set; }

        public override string ToString()
        {
            return "At " + StartTime + (DaysInterval == 1 ? " every day" : " every " + DaysInterval + " days");
        }
    }

    public sealed class WeeklyTrigger : Trigger
    {
        public WeeklyTrigger(DaysOfTheWeek daysOfWeek = DaysOfTheWeek.Sunday, short weeksInterval = 1)
        {
            DaysOfWeek = daysOfWeek;
            WeeksInterval = weeksInterval;
        }

        public DaysOfTheWeek DaysOfWeek { get; set; }

        public short WeeksInterval { get; set; }

        public override string ToString()
        {
            return "At " + StartTime + " every " + DaysOfWeek.ToString().Replace(",", " and") + " of "
                + (WeeksInterval == 1 ? "every week" : "every " + WeeksInterval + " weeks");
        }
    }
}
