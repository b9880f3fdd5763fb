/*
 * Lists the scheduled upload tasks held by a Windows Task Scheduler service and lets the user run,
 * reschedule, enable or disable, export or delete the selected one, or create new immediate or
 * scheduled uploads. The constructor loads the tasks into taskListView, wires its selection and
 * double-click events, and gives it a creator for per-task context menus built from the same
 * command table that the Actions drop-down uses. Each change ends in refreshTaskList, which
 * reloads the tasks from the service and selects a task again by name, so the selection follows
 * the task rather than its position. A timer repeats that reload every minute. Closing the form
 * stops the timer and exits the application.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Resources;
using Microsoft.Win32.TaskScheduler;
using welsaRio.Util;
using welsaRio.uploader;

namespace welsaRio.DataSynchronizer.gui
{
    public class ScheduledUploadListForm : Form
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(ScheduledUploadListForm));

        private ToolStrip toolStrip;
        private ToolStripDropDownButton editToolStripButton;
        private ToolStripButton settingsToolStripButton;
        private ToolStripButton refreshToolStripButton;

        private IdbTaskListView taskListView;

        /// <summary>
        /// Scheduler service passed in by the caller; every load, delete, enable and
        /// re-registration in this form goes through it.
        /// </summary>
        private TaskService ts = null;
        private SettingsForm settingsForm = null;
        private ResourceManager resources = new ResourceManager(typeof(ScheduledUploadListForm));
        /// <summary>
        /// Maps menu text to its handler; the Actions drop-down looks handlers up by the clicked
        /// item's Text, so the keys must match those texts exactly.
        /// </summary>
        private Dictionary<string, TaskHandler> taskMenuItems = null;

        private System.ComponentModel.IContainer components = null;
        private ToolStripMenuItem uploadMenuItem;
        private ToolStripMenuItem scheduleMenuItem;
        private ToolStripMenuItem disableMenuItem;
        private ToolStripMenuItem exportMenuItem;
        private ToolStripMenuItem deleteMenuItem;
        private ToolStripDropDownButton newStripDropDownButton;
        private ToolStripMenuItem directToolStripMenuItem;
        private ToolStripMenuItem scheduledToolStripMenuItem;
        /// <summary>
        /// Interval is set to 60000 ms in InitializeComponent, so refreshTimer_Tick reloads the
        /// list once a minute.
        /// </summary>
        private System.Windows.Forms.Timer refreshTimer;

        public ScheduledUploadListForm(TaskService ts )
        {
            this.ts = ts;
            InitializeComponent();
            // createContextMenuItemsForTask builds each context menu from these same keys and
            // handlers, so the toolbar and the right-click menu run the same code.
            taskMenuItems = new Dictionary<string, TaskHandler>()
                       {
                            { "Upload Now", new TaskHandler(uploadTask) }
                            , {"Schedule...", new TaskHandler(scheduleTask) }
                            , { "Disable", new TaskHandler(disableTask) }
                            , {"Export...", new TaskHandler(exportTask) }
                            , { "Delete", new TaskHandler(deleteTask) }
                       };
            this.Closing += this.ScheduledUploadListForm_Closing;

            SuspendLayout();
            this.Icon = welsaRio.Properties.Resources.Icon;
            // Initial load of the tasks; later reloads go through TaskUtil.GetIdbTasks in
            // refreshTaskList.
            TaskCollection iDashTasks = TaskUtil.GetIdbFolder(ts, true).GetTasks(null);
            taskListView.Tasks = iDashTasks;
            if (iDashTasks.Count > 0)
            { //first index is task list is selected task
                // TaskSelected is subscribed only further down, so this selection does not run
                // taskListView_TaskSelected.
                taskListView.SelectedIndex = 0;
            }
            else
            {
                // With no tasks, the Actions button and all five of its items are disabled.
                enableTaskMenu(false);
            }

            //event from task list view when a task is selected
            taskListView.TaskSelected += this.taskListView_TaskSelected;
            taskListView.TaskDoubleClicked += this.taskListView_DoubleClicked;

            //wire up the context menu create handler
            taskListView.ContextMenuItemsCreator = new TaskContextMenuItemsCreator(this.createContextMenuItemsForTask);

            ResumeLayout(false);

            refreshTimer.Start();
        }

        private void ScheduledUploadListForm_Closing(object sender, CancelEventArgs args)
        {
            if (refreshTimer != null)
            {
                refreshTimer.Stop();
            }
            // Closing this form ends the whole application, not just this window.
            Application.Exit();
        }

        /// <summary>
        /// Reloads the list while keeping the current selection, then enables the Actions menu for
        /// the selected task. With no tasks or no selection, it only disables the Actions button
        /// and leaves the item states as they are.
        /// </summary>
        private void UpdateForm()
        {
            Task currTask = getSelectedTask();
            refreshTaskList(ts, currTask);
            if (TaskUtil.GetIdbTasks(ts).Count == 0 || currTask == null)
            {
                editToolStripButton.Enabled = false;
            } 
            else
            {
                enableTaskMenu(true, currTask);
            }
        }

        private void enableTaskMenuItems(bool enabled)
        {
            scheduleMenuItem.Enabled = enabled;
            disableMenuItem.Enabled = enabled;
            uploadMenuItem.Enabled = enabled;
            deleteMenuItem.Enabled = enabled;
            exportMenuItem.Enabled = enabled;
        }

        /// <summary>
        /// Sets the Actions button and all five items to the same state. When enabling with a task,
        /// Upload Now follows task.Enabled and the toggle item is relabelled. For example, a
        /// disabled task leaves Upload Now greyed out and the toggle item reading "Enable".
        /// </summary>
        private void enableTaskMenu(bool enabled, Task task=null)
        {
            editToolStripButton.Enabled = enabled;
            enableTaskMenuItems(enabled);
            if (enabled && task != null)
            {
                bool taskEnabled = task.Enabled;
                uploadMenuItem.Enabled = taskEnabled;
                disableMenuItem.Text = (taskEnabled) ? "Disable" : "Enable";
            }

        }

        #region Task Menu methods

        /// <summary>
        /// Returns null when SelectedIndex is negative, which is the -1 that InitializeComponent
        /// starts the view with.
        /// </summary>
        private Task getSelectedTask()
        {
            int idx = taskListView.SelectedIndex;

            Task selectedTask = null;
            if (idx >= 0)
            {
                selectedTask = taskListView.Tasks[taskListView.SelectedIndex];
            }
            return selectedTask;
        }

        /// <summary>
        /// Asks for confirmation with No as the default button. Before deleting, it picks a
        /// neighbour to select afterwards: the next task, or the previous one if the deleted task
        /// was last. For example, with 3 tasks, deleting index 2 picks index 1, and deleting index
        /// 0 picks index 1. That task is then found again by name after the reload.
        /// </summary>
        private void deleteTask(Task selectedTask)
        {
            String msg = String.Format("Are you certain you want to delete the scheduled upload \"{0}\"?", selectedTask.Name);

            DialogResult answer = MessageBox.Show(msg, "Delete Scheduled Upload", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

            if (answer == DialogResult.Yes)
            {
                //delete the task
                string selectedTaskName = selectedTask.Name;
                TaskCollection iDashTasks = TaskUtil.GetIdbTasks(ts);
                int nTasks = iDashTasks.Count;
                int selectedTaskIdx = TaskUtil.GetTaskIndex(iDashTasks, selectedTaskName);
                
                //select another task
                Task newSelectedTask = null;
                // A single task has no neighbour, so nothing is selected afterwards and the menu
                // goes disabled.
                if (nTasks > 1)
                {
                    if (selectedTaskIdx == nTasks - 1)
                    {
                        newSelectedTask = iDashTasks[selectedTaskIdx - 1];
                    }
                    else
                    {
                        newSelectedTask = iDashTasks[selectedTaskIdx + 1];
                    }
                }
                else
                {
                    enableTaskMenu(false);
                }
                // The neighbour has to be taken from the collection read before this call, while
                // the deleted task's index is still valid.
                TaskUtil.DeleteTask(ts, selectedTaskName);

                //refresh the list after selecting another task
                if (newSelectedTask != null)
                {
                    refreshTaskList(ts, newSelectedTask.Name);
                }
                else
                {
                    refreshTaskList(ts);
                    enableTaskMenu(false);
                }
            }
        }

        private void disableTask(Task selectedTask)
        {
            if (selectedTask == null)
            {
                return;
            }

            // Toggles by passing the opposite of the task's current Enabled state.
            TaskUtil.EnableTask(ts, selectedTask, !selectedTask.Enabled);

            //Upload Now should always be disabled for a disabled task
            uploadMenuItem.Enabled = selectedTask.Enabled;

            // Reloads the list and keeps the toggled task selected by name.
            refreshTaskList(ts, selectedTask.Name);
        }

        private void exportTask(Task selectedTask)
        {
            if (selectedTask == null)
            {
                return;
            }
            // Closes the drop-down first so it does not stay open behind the modal save dialog.
            editToolStripButton.DropDown.Close();
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = "Export Task Definition";
            sfd.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
            sfd.DefaultExt = "xml";
            sfd.RestoreDirectory = true;
            sfd.InitialDirectory = MiscUtil.getLastDirectory();
            // Read as a regular expression, this turns the first dot and everything after it into
            // "_rest_export". For example, "daily.sales" gives "daily_sales_export.xml", while a
            // name with no dot just gets ".xml" appended.
            sfd.FileName = StringUtil.Replace(selectedTask.Name, "\\.(.+)$", "_$1_export")+ ".xml";
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                String filename = sfd.FileName;

                // FileMode.Create truncates an existing file of the same name, then the task's XML
                // is written unchanged.
                using (System.IO.FileStream fs = new System.IO.FileStream(filename,
                System.IO.FileMode.Create))
                {
                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fs))
                    {
                        sw.Write(selectedTask.Xml);
                    }
                }
            }
            sfd.Dispose();
        }

        #endregion Task Menu methods

        #region refresh methods

        /// <summary>
        /// Stops the timer only when it exists and is running.
        /// </summary>
        private void stopTimer()
        {
            if (refreshTimer != null && refreshTimer.Enabled)
            { 
                refreshTimer.Stop();
            }
        }

        private void startTimer()
        {
            if (refreshTimer != null)
            {
                refreshTimer.Start();
            }
        }

        /// <summary>
        /// Convenience overload that forwards the task's name, or null when there is no task.
        /// </summary>
        private void refreshTaskList(TaskService ts, Task selectedTask, bool restartTimer=true)
        {
            if (selectedTask != null)
            {
                refreshTaskList(ts, selectedTask.Name, restartTimer);
            } 
            else
            {
                refreshTaskList(ts, (string)null, restartTimer);
            }
        }

        /// <summary>
        /// With restartTimer set, the timer is stopped for the reload and started again afterwards,
        /// which also restarts its one-minute countdown. The timer's own tick passes false so it
        /// leaves itself alone.
        /// </summary>
        private void refreshTaskList(TaskService ts, string selectedTaskName=null, bool restartTimer=true)
        {
            if (restartTimer)
            {
                stopTimer();
            }

            TaskCollection iDashTasks = TaskUtil.GetIdbTasks(ts);

            taskListView.Tasks = iDashTasks;

            if (selectedTaskName != null)
            {
                int selectedTaskIdx = TaskUtil.GetTaskIndex(iDashTasks, selectedTaskName);
                // If the named task is gone, the index is -1 and the view keeps whatever selection
                // it has after Tasks was replaced.
                if (selectedTaskIdx >= 0)
                {
                    taskListView.SelectedIndex = selectedTaskIdx;
                }
            }
            if (restartTimer)
            {
                startTimer();
            }

        }
        #endregion refresh methods

        #region events

        private void taskListView_DoubleClicked(Object Sender, IdbTaskListView.TaskSelectedEventArgs e)
        {
            showScheduleDialog(getSelectedTask());
        }

        private void taskListView_TaskSelected(Object Sender, IdbTaskListView.TaskSelectedEventArgs e)
        {
            // A null task means the selection was cleared, so the whole Actions menu is disabled.
            Task selectedTask = e.Task;
            if (selectedTask != null)
            {
                enableTaskMenu(true, selectedTask);
                
                disableMenuItem.Text = (selectedTask.Enabled) ? "Disable" : "Enable";
                if (selectedTask.Enabled)
                {
                    uploadMenuItem.Enabled = true;
                }
                else
                {
                    uploadMenuItem.Enabled = false;
                }
            } else
            {
                enableTaskMenu(false);
            }
        }

        /// <summary>
        /// Closes any earlier settings form before showing a new one modally.
        /// </summary>
        private void settingsButton_Clicked(object sender, EventArgs e)
        {
            if (settingsForm != null)
            {
                settingsForm.Close();
            }
            settingsForm = new SettingsForm();
            settingsForm.ShowDialog(this);
        }

        private void refreshButton_Clicked(object sender, EventArgs e)
        {
            Task currTask = getSelectedTask();
            refreshTaskList(ts, currTask);
        }

        private void exitButton_Clicked(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void scheduleTask(Task selectedTask)
        {
            showScheduleDialog(selectedTask);
        }

        private void showScheduleDialog(Task selectedTask)
        {
            // Hourglass shows only while the dialog is built from the task's name and definition.
            WindowsUtil.ShowHourGlassCursor();
            ScheduleDialog dlg = new ScheduleDialog(selectedTask.Name, selectedTask.Definition);
            WindowsUtil.ShowDefaultCursor();
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                // On OK the task is registered again with the service and the list is reloaded
                // with the same task selected.
                TaskUtil.ReregisterTask(ts, selectedTask);
                
                refreshTaskList(ts, selectedTask.Name);
            }
            // Logs the definition XML whether the dialog was confirmed or cancelled.
            string def = selectedTask.Definition.XmlText;
            logger.Debug("showScheduleDialog():" + def);
        }


        private void MainForm_Closing(object sender, CancelEventArgs args)
        {
            Application.Exit();
        }

        /// <summary>
        /// Starts the task, then polls it on the UI thread until its state is neither Running nor
        /// Queued and LastTaskResult no longer holds the running or queued codes. The hourglass
        /// cursor shows during this wait. Afterwards it shows the result message and reloads the
        /// list.
        /// </summary>
        private void uploadTask(Task selectedTask)
        {
            if (selectedTask != null)
            {
                selectedTask.Run();

                //there's no API method to view a RunningTask's state, so just loop while the task state is "running" 
                WindowsUtil.ShowHourGlassCursor();

                bool isRunning = true;

                // Starts at -1 and is overwritten on each pass that finds the task stopped.
                int lastResult = -1;


                while (isRunning)
                {
                    TaskState state = selectedTask.State;
                    if (state != TaskState.Running && state != TaskState.Queued)
                    {
                        //if the task just finished, wait until we get the last run result that's not one of the START_HINT values
                        lastResult = selectedTask.LastTaskResult;
                        if (lastResult == (int)TaskErrorNum.SCHED_S_TASK_RUNNING
                            || lastResult == (int)TaskErrorNum.SCHED_S_TASK_QUEUED)
                        {
                            //"the last run results have not been updated so loop again.                   
                            continue;
                        }
                        else
                        {
                            isRunning = false;
                        }
                    }
                }

                // A result of 0 counts as success; any other code is reported as a failure and the
                // task XML is logged.
                int errno = selectedTask.LastTaskResult;
                String runreport = ErrorUtil.GetRunResultMessage(selectedTask.LastTaskResult);

                logger.Debug("uploadTask: Task Run Result for task " + selectedTask.Name + " : " + runreport + "(" + errno + ")");

                string caption;
                if (0 == errno)
                {
                    caption = "Upload Successful";
                }
                else
                {
                    caption = "Upload Failed";
                    logger.Error("uploadTask: Task Run FAILURE for task " + selectedTask.Name + " : " + selectedTask.Xml);
                }
                WindowsUtil.ShowDefaultCursor();

                MessageBox.Show(runreport, caption);
                // Reloads so the list reflects the run that just finished, keeping this task
                // selected.
                refreshTaskList(ts, selectedTask);
            }
        }

        #endregion events

        //when user selects one of the Task menu items, pass the selected task and the selected command/operation
        private void selectedTaskToolStripButton_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Every item in the Actions drop-down is a ToolStripMenuItem, so the cast holds.
            ToolStripMenuItem item = (ToolStripMenuItem)e.ClickedItem;
            Task selectedTask = getSelectedTask();

            if (selectedTask != null)
            {
                string command = item.Text;
                // The toggle item reads "Enable" for a disabled task, but the table only has a
                // "Disable" key; both labels run disableTask, which flips the state either way.
                if (command == "Enable")
                {
                    command = "Disable";
                }
                // The indexer throws for text that is not a key. Each Actions item text is a key,
                // or "Enable", which is mapped just above.
                TaskHandler handler = taskMenuItems[command]; 
                if ( handler != null)
                {
                    handler(selectedTask);
                }
            }
        }

        private void directToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string msg = "For the most optimal and accurate upload of your Excel workbook would you like to download the Microsoft Access Connectivity Engine?";

            //show dialog
            if (FileUploaderHelper.wbExtractUploadSupported() && MiscUtil.FindACEProvider() == null)
            {
                // The returned dictionary supplies "name" for the message text and "link" for the
                // download.
                Dictionary<string, string> aceInfo = MiscUtil.GetBestACELink();

                // The engine's name in the message is replaced with the provider name from GetBestACELink;
                // a null result is treated the same as No, and both open the upload form instead
                // of the download link.
                object result = SuppressibleMessageBox.MaybeShow(this, "installACE", msg.Replace("Microsoft Access Connectivity Engine", aceInfo["name"]), "Install Access Connectivity Engine", MessageBoxButtons.YesNo);

                // A null result and a No answer are treated the same: both open DirectUploadForm.
                if (result != null && (DialogResult)result == DialogResult.Yes)
                {
                    // Opens the download link with the system's default handler instead of showing
                    // the upload form.
                    System.Diagnostics.Process.Start(aceInfo["link"]);
                }
                else
                {
                    DirectUploadForm form = new DirectUploadForm(null);
                    form.ShowDialog();
                }
            }
            else
            {
                DirectUploadForm form = new DirectUploadForm(null);
                form.ShowDialog();
            }

        }

        private void scheduledToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // ScheduledUploadForm creates the task. On OK with a task, the list is reloaded, the
            // new task is selected by name, and the menu is enabled for it.
            ScheduledUploadForm dlg = new ScheduledUploadForm(ts);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                Task newTask = dlg.Task;
                if (newTask != null)
                {
                    refreshTaskList(ts, newTask.Name);
                    enableTaskMenu(true, newTask);
                }
            }
        }

        /// <summary>
        /// Builds the right-click items for one task from taskMenuItems. A null task gets an empty
        /// dictionary. For a disabled task, "Upload Now" gets a null handler and "Disable" is
        /// replaced by "Enable", which keeps the same toggle handler.
        /// </summary>
        private Dictionary<string, TaskHandler> createContextMenuItemsForTask(Task task)
        {
            Dictionary<string, TaskHandler> contextMenuItems = new Dictionary<string, TaskHandler>();
            if (task == null)
            {
                return contextMenuItems;
            }

            foreach (String key in this.taskMenuItems.Keys)
            {
                if (key == "Upload Now" && !task.Enabled)
                {
                    // Null handler; taskListView decides how an entry without a handler is shown.
                    contextMenuItems.Add("Upload Now", null);
                }
                else if (key == "Disable" && !task.Enabled)
                {
                    contextMenuItems.Add("Enable", this.taskMenuItems[key]);
                }
                else 
                    contextMenuItems.Add(key, this.taskMenuItems[key]);
            }
            return contextMenuItems;

        }

        /// <summary>
        /// Passes false so the periodic reload does not stop and restart the timer that is ticking.
        /// </summary>
        private void refreshTimer_Tick(object sender, EventArgs e)
        {
            Task currTask = getSelectedTask();
            refreshTaskList(ts, currTask, false);
        }

        #region Code that should be generated by the designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.settingsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.newStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.directToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scheduledToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.uploadMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scheduleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disableMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.refreshTimer = new System.Windows.Forms.Timer(this.components);
            this.taskListView = new welsaRio.DataSynchronizer.gui.IdbTaskListView();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.settingsToolStripButton,
            this.newStripDropDownButton,
            this.editToolStripButton,
            this.refreshToolStripButton});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(1036, 25);
            this.toolStrip.TabIndex = 0;
            this.toolStrip.Text = "toolStrip";
            // 
            // settingsToolStripButton
            // 
            this.settingsToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.settingsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.settingsToolStripButton.Image = global::welsaRio.Properties.Resources.Cog;
            this.settingsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.settingsToolStripButton.Name = "settingsToolStripButton";
            this.settingsToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.settingsToolStripButton.Text = "Settings...";
            this.settingsToolStripButton.ToolTipText = "Settings";
            this.settingsToolStripButton.Click += new System.EventHandler(this.settingsButton_Clicked);
            // 
            // newStripDropDownButton
            // 
            this.newStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.newStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.directToolStripMenuItem,
            this.scheduledToolStripMenuItem});
            this.newStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.newStripDropDownButton.Name = "newStripDropDownButton";
            this.newStripDropDownButton.Size = new System.Drawing.Size(44, 22);
            this.newStripDropDownButton.Text = "New";
            this.newStripDropDownButton.ToolTipText = "New Upload";
            // 
            // directToolStripMenuItem
            // 
            this.directToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.directToolStripMenuItem.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.directToolStripMenuItem.Name = "directToolStripMenuItem";
            this.directToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.directToolStripMenuItem.Text = "Immediate...";
            this.directToolStripMenuItem.Click += new System.EventHandler(this.directToolStripMenuItem_Click);
            // 
            // scheduledToolStripMenuItem
            // 
            this.scheduledToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.scheduledToolStripMenuItem.Name = "scheduledToolStripMenuItem";
            this.scheduledToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.scheduledToolStripMenuItem.Text = "Scheduled...";
            this.scheduledToolStripMenuItem.Click += new System.EventHandler(this.scheduledToolStripMenuItem_Click);
            // 
            // editToolStripButton
            // 
            this.editToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.editToolStripButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uploadMenuItem,
            this.scheduleMenuItem,
            this.disableMenuItem,
            this.exportMenuItem,
            this.deleteMenuItem});
            this.editToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.editToolStripButton.Name = "editToolStripButton";
            this.editToolStripButton.Size = new System.Drawing.Size(60, 22);
            this.editToolStripButton.Text = "Actions";
            this.editToolStripButton.ToolTipText = "Edit Scheduled Upload";
            this.editToolStripButton.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.selectedTaskToolStripButton_DropDownItemClicked);
            // 
            // uploadMenuItem
            // 
            this.uploadMenuItem.Name = "uploadMenuItem";
            this.uploadMenuItem.Size = new System.Drawing.Size(180, 22);
            this.uploadMenuItem.Text = "Upload Now";
            // 
            // scheduleMenuItem
            // 
            this.scheduleMenuItem.Name = "scheduleMenuItem";
            this.scheduleMenuItem.Size = new System.Drawing.Size(180, 22);
            this.scheduleMenuItem.Text = "Schedule...";
            // 
            // disableMenuItem
            // 
            this.disableMenuItem.Name = "disableMenuItem";
            this.disableMenuItem.Size = new System.Drawing.Size(180, 22);
            this.disableMenuItem.Text = "Disable";
            // 
            // exportMenuItem
            // 
            this.exportMenuItem.Name = "exportMenuItem";
            this.exportMenuItem.Size = new System.Drawing.Size(180, 22);
            this.exportMenuItem.Text = "Export...";
            // 
            // deleteMenuItem
            // 
            this.deleteMenuItem.Name = "deleteMenuItem";
            this.deleteMenuItem.Size = new System.Drawing.Size(180, 22);
            this.deleteMenuItem.Text = "Delete";
            // 
            // refreshToolStripButton
            // 
            this.refreshToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.refreshToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.refreshToolStripButton.Image = global::welsaRio.Properties.Resources.Refresh;
            this.refreshToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.refreshToolStripButton.Name = "refreshToolStripButton";
            this.refreshToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.refreshToolStripButton.Text = "refreshToolStripButton";
            this.refreshToolStripButton.ToolTipText = "Refresh List";
            this.refreshToolStripButton.Click += new System.EventHandler(this.refreshButton_Clicked);
            // 
            // refreshTimer
            // 
            this.refreshTimer.Enabled = true;
            this.refreshTimer.Interval = 60000;
            this.refreshTimer.Tick += new System.EventHandler(this.refreshTimer_Tick);
            // 
            // taskListView
            // 
            this.taskListView.ContextMenuItemsCreator = null;
            this.taskListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.taskListView.Location = new System.Drawing.Point(0, 25);
            this.taskListView.Name = "taskListView";
            this.taskListView.SelectedIndex = -1;
            this.taskListView.Size = new System.Drawing.Size(1036, 237);
            this.taskListView.TabIndex = 1;
            // 
            // ScheduledUploadListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1036, 262);
            this.Controls.Add(this.taskListView);
            this.Controls.Add(this.toolStrip);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MinimumSize = new System.Drawing.Size(1052, 301);
            this.Name = "ScheduledUploadListForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "welsaRio Auto Uploader";
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
