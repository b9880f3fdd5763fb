/*
 * Shows the scheduled upload tasks held by a Task Scheduler `TaskService` in a list, with a
 * toolbar and a per-task context menu to create, run, schedule, enable or disable, export,
 * configure and delete them. The `Service` setter supplies the service, and every later action
 * reads and changes tasks through that one shared `ts` field. Menu actions are dispatched by item
 * text through the `taskMenuItems` dictionary, whose keys are also the labels of the toolbar
 * drop-down and of the context menu built by `createContextMenuItemsForTask`. After each change
 * `refreshTaskList` reloads the collection and reselects a task by name, and a timer repeats that
 * reload in the background.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using Microsoft.Win32.TaskScheduler;
using welsaRio.Util;
using welsaRio.uploader;

namespace welsaRio.DataSynchronizer.gui
{
    public partial class ScheduledUploadList : UserControl
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(ScheduledUploadList));

        /// <summary>
        /// Shared task service; it is assigned only by the `Service` setter and passed to every
        /// `TaskUtil` call that lists, deletes, enables or re-registers tasks.
        /// </summary>
        private TaskService ts = null;

        private System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ScheduledUploadList));

        public ScheduledUploadList()
            : base()
        {        
            InitializeComponent();
            // Keys must equal the `Text` of the Actions drop-down items, because
            // `selectedTaskToolStripButton_DropDownItemClicked` looks handlers up by that text;
            // the "Enable" label is folded back to the "Disable" key there.
            this.taskMenuItems = new Dictionary<string, TaskHandler>() {
                {"Upload Now", new TaskHandler(this.MaybeDownloadACE)},
                {"Configure...", new TaskHandler(this.showConfigureDialog)},
                {"Schedule...", new TaskHandler(this.scheduleTask)},
                {"Disable",new TaskHandler(this.disableTask)},
                {"Export...",new TaskHandler(this.exportTask)},
                {"Delete",new TaskHandler(this.deleteTask)},
            };
            this.SuspendLayout();
            this.taskListView.TaskSelected += new EventHandler<IdbTaskListView.TaskSelectedEventArgs>(taskListView_TaskSelected);
            this.taskListView.TaskDoubleClicked += new EventHandler<IdbTaskListView.TaskSelectedEventArgs>(taskListView_DoubleClicked);
            // The list view calls this creator to build the context menu for the task under the
            // cursor, so both menus share the same handlers.
            this.taskListView.ContextMenuItemsCreator = new TaskContextMenuItemsCreator(this.createContextMenuItemsForTask);
            this.ResumeLayout(false);
            // The timer runs from construction on, firing every 60000 ms as set in
            // `InitializeComponent`, even before `Service` is assigned.
            this.refreshTimer.Start();
        }

        /// <summary>
        /// Reloads the list keeping the current selection, then greys out the whole Actions button
        /// if there are no tasks or nothing is selected.
        /// </summary>
        private void UpdateForm()
        {
            Task selectedTask = this.getSelectedTask();
            this.refreshTaskList(ts, selectedTask);
            if (TaskUtil.GetIdbTasks(ts).Count == 0 || selectedTask == null)
                this.editToolStripButton.Enabled = false;
            else
                this.enableTaskMenu(true, selectedTask);
        }

        /// <summary>
        /// Sets every per-task item except `configureMenuItem`, which only `enableTaskMenu`
        /// changes, and only when it is given a task.
        /// </summary>
        private void enableTaskMenuItems(bool enabled)
        {
            scheduleMenuItem.Enabled = enabled;
            disableMenuItem.Enabled = enabled;
            uploadMenuItem.Enabled = enabled;
            deleteMenuItem.Enabled = enabled;
            exportMenuItem.Enabled = enabled;
        }

        /// <summary>
        /// With `enabled` false the parent Actions button is disabled too, so the untouched
        /// Configure item cannot be reached. With a task, Upload follows the task's enabled state
        /// and the Disable item is relabelled to show the opposite action.
        /// </summary>
        private void enableTaskMenu(bool enabled, Task task = null)
        {
            this.editToolStripButton.Enabled = enabled;
            this.enableTaskMenuItems(enabled);
            if (enabled && task != null)
            {
                bool taskEnabled = task.Enabled;
                uploadMenuItem.Enabled = taskEnabled;
                disableMenuItem.Text = taskEnabled ? "Disable" : "Enable";
                // Only text tasks can be configured
                this.configureMenuItem.Enabled = (TaskUtil.GetFileType(task) == "text");
            }
        }
        

        /// <summary>
        /// Returns null when the list view has no selection; `SelectedIndex` starts at -1 from the
        /// designer.
        /// </summary>
        private Task getSelectedTask()
        {
            int selectedIx = this.taskListView.SelectedIndex;
            Task selectedTask = null;
            if (selectedIx >= 0)
                selectedTask = this.taskListView.Tasks[this.taskListView.SelectedIndex];
            return selectedTask;
        }

        /// <summary>
        /// Asks for confirmation with No as the default button, removes a text task's config file,
        /// then deletes the task and selects a neighbour.
        /// </summary>
        private void deleteTask(Task selectedTask)
        {
            string message = string.Format("Are you certain you want to delete the scheduled upload \"{0}\"?", selectedTask.Name);
            DialogResult dr = MessageBox.Show(message, "Delete Scheduled Upload", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
            if (dr == System.Windows.Forms.DialogResult.Yes)
            {
                string selectedTaskName = selectedTask.Name;
                string fileType = TaskUtil.GetFileType(selectedTask);
                if (fileType == "text")
                {
                    // Only text tasks own a config file; the task's file name is turned into a
                    // full config path before deletion.
                    string configFilename = MiscUtil.GetFullConfigFileName(TaskUtil.GetFileName(selectedTask));
                    File.Delete(configFilename);
                }
                TaskCollection tasks = TaskUtil.GetIdbTasks(ts); 
                int taskCount = tasks.Count;
                int deletedIx = TaskUtil.GetTaskIndex(tasks, selectedTaskName);
                Task nextSelectedTask = null;
                // The neighbour is picked before deletion, since the indexes shift afterwards.
                // Example: with 3 tasks, deleting index 2 selects index 1, and deleting index 0
                // selects index 1, which becomes index 0 after the delete and is found again by
                // name.
                if (taskCount > 1)
                {
                    if (deletedIx == (taskCount - 1))
                        nextSelectedTask = tasks[deletedIx - 1];
                    else
                        nextSelectedTask = tasks[deletedIx + 1];
                }
                else
                    this.enableTaskMenu(false);
                // Deletion is by name, so the `Task` object is not used after this point.
                TaskUtil.DeleteTask(ts, selectedTaskName);
                if (nextSelectedTask != null)
                    this.refreshTaskList(ts, nextSelectedTask.Name);
                else
                {
                    this.refreshTaskList(ts);
                    this.enableTaskMenu(false);
                }
            }
        }

        /// <summary>
        /// One handler serves both the Disable and Enable labels: it flips the task's current
        /// enabled state.
        /// </summary>
        private void disableTask(Task selectedTask)
        {
            if (null == selectedTask)
                return;
            TaskUtil.EnableTask(this.ts, selectedTask, !selectedTask.Enabled);
            this.uploadMenuItem.Enabled = selectedTask.Enabled;
            this.refreshTaskList(this.ts, selectedTask.Name);
        }

        /// <summary>
        /// Closes the drop-down before showing the modal save dialog, then writes the task's XML
        /// definition to the chosen file.
        /// </summary>
        private void exportTask(Task selectedTask)
        {
            if (selectedTask == null)
                return;
            
            this.editToolStripButton.DropDown.Close();
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Title = "Export Task Definition";
            saveFileDialog.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
            saveFileDialog.DefaultExt = "xml";
            saveFileDialog.RestoreDirectory = true;

            saveFileDialog.InitialDirectory = MiscUtil.getLastDirectory();
            // The default name turns the text after the first dot into a suffix. Example:
            // "Sales.daily" becomes "Sales_daily_export.xml", and a name with no dot becomes just
            // "Sales.xml".
            saveFileDialog.FileName = StringUtil.Replace(selectedTask.Name, @"\.(.+)$", "_$1_export") + ".xml";

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                string fileName = saveFileDialog.FileName;
                // `FileMode.Create` overwrites an existing file of the same name.
                using (FileStream stream = new FileStream(fileName, FileMode.Create))
                {
                    using (StreamWriter writer = new StreamWriter(stream))
                    {
                        writer.Write(selectedTask.Xml);
                    }
                }
            }
            saveFileDialog.Dispose();
        }

        /// <summary>
        /// Checks for null before touching `refreshTimer`, and only stops it when it is running.
        /// </summary>
        private void stopTimer()
        {
            if (refreshTimer != null && refreshTimer.Enabled)
                refreshTimer.Stop();
        }

        private void startTimer()
        {
            if (refreshTimer != null)
            {
                refreshTimer.Start();
            }
        }

        /// <summary>
        /// Converts the task to its name; a null task reloads without reselecting anything.
        /// </summary>
        private void refreshTaskList(TaskService ts, Task selectedTask, bool restartTimer = true)
        {
            if (selectedTask != null)
            {
                this.refreshTaskList(ts, selectedTask.Name, restartTimer);
            }
            else
            {
                this.refreshTaskList(ts, (string)null, restartTimer);
            }
        }

        /// <summary>
        /// When `restartTimer` is true the timer is stopped during the reload and started again,
        /// which also restarts its 60-second countdown. The tick handler passes false, because the
        /// timer is already running.
        /// </summary>
        private void refreshTaskList(TaskService ts, string selectedTaskName = null, bool restartTimer = true)
        {
            if (restartTimer)
                this.stopTimer();
            TaskCollection taskList = TaskUtil.GetIdbTasks(ts);
            this.taskListView.Tasks = taskList;
            if (selectedTaskName != null)
            {
                // The collection is replaced on every reload, so the selection is found again by
                // name; if the name is gone, the selection is left as the list view set it.
                int selectedIx = TaskUtil.GetTaskIndex(taskList, selectedTaskName);
                if (selectedIx >= 0)
                    this.taskListView.SelectedIndex = selectedIx;
            }
            if (restartTimer)
                this.startTimer();
        }

        /// <summary>
        /// Setting the service loads the tasks straight from the folder, selects the first one, or
        /// disables the task menu when there are none.
        /// </summary>
        public TaskService Service
        {
            set
            {
                this.ts = value;
                TaskFolder folder = TaskUtil.GetIdbFolder(ts, true);
                TaskCollection tasks = folder.GetTasks(null);
                taskListView.Tasks = tasks;
                if (tasks.Count > 0)
                {
                    taskListView.SelectedIndex = 0;
                }
                else
                {
                    this.enableTaskMenu(false);
                }
            }
        }

        /// <summary>
        /// A double-click opens the same schedule dialog as the Schedule... menu item, for the
        /// current selection.
        /// </summary>
        void taskListView_DoubleClicked(object Sender, IdbTaskListView.TaskSelectedEventArgs e)
        {
            this.showScheduleDialog(this.getSelectedTask());
        }

        /// <summary>
        /// Keeps the Actions menu in step with the selection: its items are enabled for a selected
        /// task, Upload only if that task is enabled, and the whole menu is disabled when nothing
        /// is selected.
        /// </summary>
        void taskListView_TaskSelected(object Sender, IdbTaskListView.TaskSelectedEventArgs e)
        {
            Task selectedTask = e.Task;
            if (selectedTask != null)
            {
                this.enableTaskMenu(true, selectedTask);
                this.disableMenuItem.Text = (selectedTask.Enabled) ? "Disable" : "Enable";
                if (!selectedTask.Enabled)
                {
                    this.uploadMenuItem.Enabled = false;
                }
                else
                {
                    this.uploadMenuItem.Enabled = true;
                }
            }
            else
            {
                this.enableTaskMenu(false);
            }
        }

        /// <summary>
        /// Any earlier settings form is closed before a new one is shown modally.
        /// </summary>
        private SettingsForm settingsForm = null;

        private void settingsButton_Clicked(object sender, System.EventArgs e)
        {
            if (this.settingsForm != null)
                this.settingsForm.Close();
            this.settingsForm = new SettingsForm();
            this.settingsForm.ShowDialog(this);
        }

        /// <summary>
        /// A manual reload that keeps the current selection and restarts the timer countdown.
        /// </summary>
        private void refreshButton_Clicked(object sender, System.EventArgs e)
        {
            Task selectedTask = this.getSelectedTask();
            this.refreshTaskList(ts, selectedTask);
        }

        private void scheduleTask(Task selectedTask)
        {
            this.showScheduleDialog(selectedTask);
        }

        /// <summary>
        /// The hourglass cursor covers only the dialog's construction. On OK the task is
        /// re-registered so the edited definition takes effect, and then the list is reloaded.
        /// </summary>
        private void showScheduleDialog(Task selectedTask)
        {
            WindowsUtil.ShowHourGlassCursor();
            ScheduleDialog dialog = new ScheduleDialog(selectedTask.Name, selectedTask.Definition);
            WindowsUtil.ShowDefaultCursor();
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                TaskUtil.ReregisterTask(this.ts, selectedTask);
                this.refreshTaskList(this.ts,selectedTask.Name);
            }
            dialog.Dispose();
            // The definition is logged whether the dialog was accepted or cancelled.
            string taskDef = selectedTask.Definition.XmlText;
            logger.Debug("showScheduleDialog():" + taskDef);
        }

        /// <summary>
        /// When `wbExtractUploadSupported` is true and `FindACEProvider` returns null, the upload
        /// runs as the callback of the ACE download prompt; otherwise it starts at once.
        /// </summary>
        private void MaybeDownloadACE(Task selectedTask)
        {
            if (FileUploaderHelper.wbExtractUploadSupported() && MiscUtil.FindACEProvider() == null)
                UIHelper.ShowACEDownloadPrompt(this, () => {
                    this.uploadTask(selectedTask);
                });  
            else
                this.uploadTask(selectedTask);
        }

        /// <summary>
        /// Starts the task, then polls in a loop on the calling thread until it is neither running
        /// nor queued and its last result is not a running or queued code. It then reports the
        /// result and reloads the list.
        /// </summary>
        private void uploadTask(Task selectedTask)
        {
            if (selectedTask == null)
                return;

            selectedTask.Run();
            WindowsUtil.ShowHourGlassCursor();
            ProgressForm.ShowProgress(selectedTask.Name);
            bool running = true;
            int lastResult = -1;
            while (running == true)
            {   
                if (selectedTask.State != TaskState.Running && selectedTask.State != TaskState.Queued)
                {           
                    lastResult = selectedTask.LastTaskResult;
                    if (lastResult == (int)TaskErrorNum.SCHED_S_TASK_RUNNING ||
                        lastResult == (int)TaskErrorNum.SCHED_S_TASK_QUEUED)
                    {
                        // A finished state whose result code still says running or queued counts
                        // as not done yet, so the loop polls again.
                        continue;
                    }
                    else
                    {
                        running = false;
                    }
                }
            }

            int runValue = selectedTask.LastTaskResult;
            string runResult = ErrorUtil.GetRunResultMessage(selectedTask.LastTaskResult);
            logger.Debug("uploadTask: Task Run Result for task " + selectedTask.Name + " : " + runResult + "(" + runValue + ")");
            string dialogCaption;
            // A result of 0 means success; any other value gets the failure caption, and the
            // task's XML is logged as an error.
            if (0 == runValue)
                dialogCaption = "Upload Successful";
            else
            {
                dialogCaption = "Upload Failed";
                logger.Error("uploadTask: Task Run FAILURE for task " + selectedTask.Name + " : " + selectedTask.Xml);
            }
            ProgressForm.HideProgress();
            WindowsUtil.ShowDefaultCursor();
            MessageBox.Show(runResult, dialogCaption);
            this.refreshTaskList(this.ts, selectedTask);
        }

        /// <summary>
        /// Maps the clicked item's text to its handler; a missing key would throw from the
        /// dictionary indexer, so each drop-down label must be a key or "Enable".
        /// </summary>
        private void selectedTaskToolStripButton_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)e.ClickedItem;
            Task selectedTask = this.getSelectedTask();

            if (selectedTask != null)
            {
                string action = item.Text;
                // We'll do enable/disable in the case where the
                // context menu hasn't been set up yet.
                if (action == "Enable")
                    action = "Disable";
                TaskHandler Handler = this.taskMenuItems[action];
                if (Handler != null)
                {
                    Handler(selectedTask);
                }
            }
        }

        /// <summary>
        /// Excel path: on OK with a created task, reloads the list selecting the new task and
        /// enables the menu for it.
        /// </summary>
        private void ShowScheduledUploadDialog()
        {
            ScheduledUploadForm dialog = new ScheduledUploadForm(this.ts);
            DialogResult result = dialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                Task task = dialog.Task;
                if (task != null)
                {
                    refreshTaskList(ts, task.Name);
                    this.enableTaskMenu(true, task);
                }
            }
 
        }

        /// <summary>
        /// Same flow as the Excel dialog, using the text upload form.
        /// </summary>
        private void ShowScheduledTextUploadDialog()
        {
            ScheduledTextUploadForm dialog = new ScheduledTextUploadForm(this.ts);
            DialogResult result = dialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                Task task = dialog.Task;
                if (task != null)
                {
                    this.refreshTaskList(ts, task.Name);
                    this.enableTaskMenu(true, task);
                }
            }
        }

      
        /// <summary>
        /// Guarded by the same ACE provider check as uploads, with the dialog run as the prompt's
        /// callback.
        /// </summary>
        private void excelFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (FileUploaderHelper.wbExtractUploadSupported() && MiscUtil.FindACEProvider() == null)
            {
                UIHelper.ShowACEDownloadPrompt(this, () =>
                {
                    this.ShowScheduledUploadDialog();
                });
            }
            else
                this.ShowScheduledUploadDialog();
        }

        private void textFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ShowScheduledTextUploadDialog();
        }

        // These are all the task menu items that are "dynamic", i.e.
        // that are generated based on the task that is selected.
        private Dictionary<string, TaskHandler> taskMenuItems = null;

        /// <summary>
        /// Builds the context menu for one task from `taskMenuItems` and returns an empty map for
        /// null. A disabled task gets "Upload Now" with a null handler and "Enable" in place of
        /// "Disable". "Configure..." is kept only for text tasks.
        /// </summary>
        private Dictionary<string, TaskHandler> createContextMenuItemsForTask(Task task)
        {
            Dictionary<string, TaskHandler> contextMenuItems = new Dictionary<string, TaskHandler>();
            if (null == task)
                return contextMenuItems;
            foreach (string itemText in this.taskMenuItems.Keys)
            {
                if (itemText == "Upload Now" && !task.Enabled)
                {
                    contextMenuItems.Add("Upload Now", null);
                }
                else if (itemText == "Disable" && !task.Enabled)
                {
                    contextMenuItems.Add("Enable", this.taskMenuItems[itemText]);
                }
                else if (itemText == "Configure...")
                {
                    string fileType = TaskUtil.GetFileType(task);
                    if (fileType != "text")
                        continue;
                    contextMenuItems.Add(itemText, this.taskMenuItems[itemText]);
                }
                else
                {
                    contextMenuItems.Add(itemText, this.taskMenuItems[itemText]); 
                }
            }
            return contextMenuItems;
        }

        /// <summary>
        /// Passes `restartTimer` false so the tick does not stop and restart its own timer.
        /// </summary>
        private void refreshTimer_Tick(object sender, EventArgs e)
        {
            Task selectedTask = this.getSelectedTask();
            this.refreshTaskList(this.ts, selectedTask, false);
        }

        private void taskListView_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the text configuration form modally for the task's file name; the list is not
        /// reloaded afterwards.
        /// </summary>
        private void showConfigureDialog(Task task)
        {
            string configFilename = TaskUtil.GetFileName(task);
            TextConfigForm dlg = new TextConfigForm(configFilename);
            dlg.ShowDialog();
        }

    }
}
