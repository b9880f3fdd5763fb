/*
 * Manages scheduled upload tasks kept in the Task Scheduler folder welsaRio\cloud.
 * CreateAndRegisterIdbTask picks a unique name from the file name, builds a definition whose
 * action runs wscript with a command from MiscUtil and whose Data holds "fileName|fileType", and
 * registers it there. A changed definition takes effect by re-registering it under the task's
 * name. Run results come from a per-task status file named through MiscUtil, with the task's
 * LastTaskResult as fallback.
 */
using Microsoft.Win32.TaskScheduler;
using log4net;
using log4net.Config;
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using Action = Microsoft.Win32.TaskScheduler.Action;

namespace welsaRio.Util {

	public class TaskUtil {

		private static readonly ILog logger = LogManager.GetLogger(typeof(TaskUtil));

		/// <summary>
		/// Finds a direct child folder by exact, case-sensitive name; a missing one is created only
		/// when createIfMissing is true, otherwise null is returned.
		/// </summary>
		public static TaskFolder GetSubFolder(TaskFolder parent, String folderName, bool createIfMissing = true) {
			TaskFolderCollection folders = parent.SubFolders;
			TaskFolder folder = null;
			foreach (TaskFolder f in folders) {
				if (f.Name == folderName) {
					folder = f;
					break;
				}
			}
			if (createIfMissing && folder == null) {
				folder = parent.CreateFolder(folderName, null);
			}
			return folder;

		}
		/// <summary>
		/// Resolves the welsaRio\cloud folder, creating each level when it is missing, or returning
		/// null then when createIfMissing is false.
		/// </summary>
		public static TaskFolder GetIdbFolder(TaskService ts, bool createIfMissing = true) {
			TaskFolder parent = GetSubFolder(ts.RootFolder, "welsaRio", createIfMissing);
			return parent == null ? null : GetSubFolder(parent, "cloud", createIfMissing);
		}

		/// <summary>
		/// Returns the last action in the definition, or null when there is none.
		/// </summary>
		public static Action GetAction(Task task) {
			Action a = null;
			ActionCollection ac = task.Definition.Actions;
			foreach (Action act in ac) {
				a = act;
			}
			return a;
		}

		/// <summary>
		/// Returns the last action's arguments with surrounding double quotes trimmed; throws if
		/// that action is missing or not an ExecAction.
		/// </summary>
		public static string GetUploadFileName(Task task) {
			ExecAction action = (ExecAction)GetAction(task);
			string fileNameQuoted = action.Arguments;
			return fileNameQuoted.Trim('\"');
		}

		/// <summary>
		/// GetIdbFolder is always called with creation on, so createIfMissing only affects the
		/// final level.
		/// </summary>
		public static TaskFolder GetIdbSubFolder(TaskService ts, String folderName, bool createIfMissing = true) {
			TaskFolder parentFolder = GetIdbFolder(ts);

			return GetSubFolder(parentFolder, folderName, createIfMissing);
		}

		public static void DeleteTask(TaskService ts, String taskName) {
			TaskFolder idbFolder = GetIdbFolder(ts, true);
			// The name is escaped and anchored so only that exact name matches, even with
			// parentheses as in "file (2)".
			TaskCollection tasks = idbFolder.GetTasks(new Regex("^" + Regex.Escape(taskName) + "$"));
			if (tasks.Count > 0) {
				idbFolder.DeleteTask(taskName);
			}
			// The status file is removed whether or not a task was found.
			MiscUtil.DeleteStatusFile(taskName);
		}

		/// <summary>
		/// Ordinal match on the name; returns the first match or null.
		/// </summary>
		public static Task GetTask(TaskCollection tasks, String taskName) {
			foreach (Task task in tasks) {
				if (taskName.Equals(task.Name)) {
					return task;
				}
			}
			return null;
		}

		/// <summary>
		/// Zero-based position in enumeration order, or -1 when absent.
		/// </summary>
		public static int GetTaskIndex(TaskCollection tasks, String taskName) {
			int index = 0;
			foreach (Task task in tasks) {
				if (taskName.Equals(task.Name)) {
					return index;
				}
				index++;
			}
			return -1;
		}
		public static Task GetTask(TaskService ts, String taskName) {
			TaskFolder idbFolder = GetIdbFolder(ts, true);

			TaskCollection tasks = idbFolder.GetTasks(new Regex("^" + Regex.Escape(taskName) + "$"));

			if (tasks.Count > 0) {
				return tasks.First();
			} else {
				return null;
			}
		}

		public static TaskCollection GetIdbTasks(TaskService ts) {
			TaskFolder idbFolder = GetIdbFolder(ts, true);

			TaskCollection tasks = idbFolder.GetTasks();
			return tasks;
		}

		/// <summary>
		/// Setting Enabled on the definition is only saved by the re-registration that follows.
		/// </summary>
		public static void EnableTask(TaskService ts, Task task, Boolean enabled = true) {
			task.Definition.Settings.Enabled = enabled;
			ReregisterTask(ts, task);
		}

		public static void ReregisterTask(TaskService ts, Task task) {
			TaskFolder idbFolder = GetIdbFolder(ts, true);

			idbFolder.RegisterTaskDefinition(task.Name, task.Definition);
		}

		/// <summary>
		/// Creates its own TaskService and disposes it after the call.
		/// </summary>
		public static void ReregisterTask(Task task) {
			using (TaskService ts = new TaskService()) {
				ReregisterTask(ts, task);
			}
		}


		private static ExecAction createFileUploadAction(String taskName, String fileName, String fileType) {
			return new ExecAction("wscript", MiscUtil.GetWScriptCmdString(fileName, MiscUtil.GetFullStatusFileName(taskName), fileType));
		}

		/// <summary>
		/// Returns null for an empty file name.
		/// </summary>
		public static TaskDefinition CreateTaskDefinition(TaskService ts, string taskName, string fileName, string fileType) {
			if (fileName.Length == 0) return null;

			// Create a task settings with appropriate settings
			TaskDefinition td = ts.NewTask();

			td.RegistrationInfo.Description = "Uploading Excel file \"" + fileName + "\"";
			td.Settings.Enabled = true;
			// GetFileName and GetFileType split this on '|', and the type defaults to "excel" when
			// none is stored.
			td.Data = fileName;
			if (fileType != null) {
				td.Data = td.Data + "|" + fileType;
			}

			var trigger = new TimeTrigger();
			// One-time trigger at 17:00: created at 09:00 it fires today, created at 18:30 it
			// fires tomorrow.
			DateTime dt = DateTime.Today.AddHours(17);
			if (dt < DateTime.Now) {
				dt = dt.AddDays(1);
			}
			trigger.StartBoundary = dt;
			td.Triggers.Add(trigger);

			ExecAction a = createFileUploadAction(taskName, fileName, fileType);
			td.Actions.Add(a);

			// Highest run level, battery limits off and WakeToRun let the upload start on battery
			// power and from sleep.
			td.Principal.RunLevel = TaskRunLevel.Highest;

			td.Settings.DisallowStartIfOnBatteries = false;
			td.Settings.StopIfGoingOnBatteries = false;

			td.Settings.WakeToRun = true;

			return td;
		}

		public static Task RegisterTask(TaskService ts, String taskName, TaskDefinition definition) {
			TaskFolder idbFolder = GetIdbFolder(ts, true);

			Task task = idbFolder.RegisterTaskDefinition(taskName, definition);

			return task;
		}

		public static Task CreateAndRegisterIdbTask(TaskService ts, string fileName, string fileType) {
			if (fileName.Length == 0) return null;

			// The name is settled first because the action embeds the status file path built from
			// it.
			string taskName = CreateUniqueTaskNameFromFileName(ts, fileName);

			TaskDefinition td = CreateTaskDefinition(ts, taskName, fileName, fileType);

			Task regTask = RegisterTask(ts, taskName, td);

			return regTask;
		}

		public static String CreateUniqueTaskName(TaskService ts, String taskName) {
			TaskFolder idbFolder = GetIdbFolder(ts, true);

			// Matches the base name and any "base (N)" variant. A free base name is used as is,
			// even when numbered variants exist; otherwise "report.xlsx" and "report.xlsx (1)"
			// being taken yields "report.xlsx (2)".
			Regex r = new Regex("^" + Regex.Escape(taskName) + "(?: \\((\\d+)\\))?$");
			TaskCollection tasks = idbFolder.GetTasks(r);
			List<String> names = tasks.Select(task => task.Name).ToList();

			if (!names.Contains(taskName)) {
				return taskName;
			} else {
				return StringUtil.GetNextString(taskName, names);
			}

		}

		public static String CreateUniqueTaskNameFromFileName(TaskService ts, String fileName) {
			// Only the file name part of the path is used, so same-named files from different
			// directories get numbered names.
			String taskName = CreateUniqueTaskName(ts, Path.GetFileName(fileName));
			return taskName;
		}

		public static void DeleteTasks(TaskService ts) {
			TaskFolder folder = GetIdbFolder(ts, true);
			TaskCollection taskCollection = folder.GetTasks();
			foreach (Task task in taskCollection) {
				folder.DeleteTask(task.Name);
			}
		}

		/// <summary>
		/// A service passed in is left open; one created here is disposed in finally.
		/// </summary>
		public static void DeleteIdbFolder(TaskService ts = null) {
			TaskService useThisTaskService = ts != null ? ts : new TaskService();
			try {
				DeleteTasks(useThisTaskService);
				// Tasks are deleted before the cloud folder is removed from welsaRio; welsaRio
				// itself is kept.
				TaskFolder folder = GetIdbFolder(useThisTaskService, true);
				TaskFolder parent = GetSubFolder(useThisTaskService.RootFolder, "welsaRio");
				parent.DeleteFolder(folder.Name);
			} finally {
				if (ts == null) {
					useThisTaskService.Dispose();
				}
			}
		}

		/// <summary>
		/// taskRan treats a LastRunTime at or below this tick count as never run.
		/// </summary>
		private static long OBSERVED_INITIAL_LAST_RUN_TIME_TICKS = 630795168000000000;
		/// <summary>
		/// Returns an empty string for a task that has not run, otherwise the status file's
		/// "message" entry, or the message ErrorUtil maps from LastTaskResult when no status is
		/// found.
		/// </summary>
		public static string GetRunResult(Task task) {
			Boolean ran = taskRan(task);
			String fileRes = null;
			if (ran) {
				fileRes = GetRunResultFromStatusFile(task.Name);
				if (fileRes != null) {
					return fileRes;
				} else {
					return ErrorUtil.GetRunResultMessage(task.LastTaskResult);
				}
			} else {
				return String.Empty;
			}
		}

		/// <summary>
		/// A missing or unreadable status file is logged at debug level and yields null.
		/// </summary>
		public static string GetRunResultFromStatusFile(string taskName) {
			DirectoryInfo statusLocation = MiscUtil.getStatusDir();
			string statusFileName = MiscUtil.GetStatusFileName(taskName);
			IDictionary<string, string> statusMap = null;
			try {
				string statusFile = Path.Combine(statusLocation.FullName, statusFileName);
				if (File.Exists(statusFile)) {
					statusMap = MiscUtil.ReadDictionaryFile(statusFile);
                } else {
					logger.Debug("GetRunResultFromStatusFile(): Status file " + statusFile + " does not exist yet.");
                }
			} catch (Exception ex) {
				logger.Debug("GetRunResultFromStatusFile(): " + ex.Message);
			}
			if (statusMap != null) {
				return statusMap["message"];
			}
			return null;
		}

		public static bool taskRan(Task task) {
			return (!DateTime.MinValue.Equals(task.LastRunTime) && task.LastRunTime.Ticks > OBSERVED_INITIAL_LAST_RUN_TIME_TICKS);
		}

		/// <summary>
		/// Returns the second '|'-separated part of Data, or "excel" when Data has no '|'.
		/// </summary>
		public static string GetFileType(Task task) {
			string data = task.Definition.Data;
			string[] dataSplit = data.Split('|');
			if (dataSplit.Length > 1) {
				return dataSplit[1];
			}
			return "excel";
		}

		/// <summary>
		/// The first '|'-separated part of Data, the file name stored by CreateTaskDefinition.
		/// </summary>
		public static string GetFileName(Task task) {
			string data = task.Definition.Data;
			string[] dataSplit = data.Split('|');
			return dataSplit[0];
		}
	}
}
