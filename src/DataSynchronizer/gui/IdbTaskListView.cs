namespace welsaRio.DataSynchronizer.gui
{
	using welsaRio.Util;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.IO;
	using System.Linq;
	using System.Windows.Forms;
	using Microsoft.Win32.TaskScheduler;

	/// <summary>
	/// Control that lists the scheduled upload tasks.
	/// </summary>
	public partial class IdbTaskListView : UserControl
	{
		#region variables.

		// The listed tasks.
		private TaskCollection tasks = null;

		private Dictionary<string, TaskHandler> taskContextMenuItems;
		private TaskContextMenuItemsCreator taskContextMenuItemsCreator;
		#endregion variables.

		/// <summary>
		/// Arguments of the TaskSelected and TaskDoubleClicked events; Task is null when nothing
		/// is selected.
		/// </summary>
		public class TaskSelectedEventArgs : EventArgs
		{
			private Task task;

			public TaskSelectedEventArgs(Task task)
			{
				this.task = task;
			}

			public Task Task {
				get { return task; }
			}
		}

		/// <summary>
		/// Raised when the selection changes.
		/// </summary>
		public event EventHandler<TaskSelectedEventArgs> TaskSelected;

		/// <summary>
		/// Raised when the user double clicks on a task.
		/// </summary>
		public event EventHandler<TaskSelectedEventArgs> TaskDoubleClicked;

		public IdbTaskListView()
		{
			InitializeComponent();
		}

		#region public properties.

		/// <summary>
		/// The listed tasks. Setting them rebuilds the list view.
		/// </summary>
		public TaskCollection Tasks {
			get { return tasks; }
			set {
				tasks = value;
				listView1.Items.Clear();
				if(tasks != null) {
					foreach(Task task in tasks) {
						listView1.Items.Add(LVIFromTask(task));
					}
				}
			}
		}

		/// <summary>
		/// Get/set the currently selected item of the list view; -1 means none.
		/// </summary>
		public int SelectedIndex {
			get { return listView1.SelectedIndices.Count == 0 ? -1 : listView1.SelectedIndices[0]; }
			set {
				foreach (int index in listView1.SelectedIndices) listView1.Items[index].Selected = false;
				if (value != -1) listView1.Items[value].Selected = true;
			}
		}

		/// <summary>
		/// Callback that creates the context menu items (upload, schedule, delete, etc.) for a
		/// task.
		/// </summary>
		public TaskContextMenuItemsCreator ContextMenuItemsCreator {
			get { return taskContextMenuItemsCreator; }
			set { taskContextMenuItemsCreator = value; }
		}

		#endregion public properties.

		#region methods.

		//Construct a list view item for a task: name, file, type, status, schedule, last run.
		private ListViewItem LVIFromTask(Task task) {
			string fileName = TaskUtil.GetFileName(task);
			string status = task.State == TaskState.Running ? "Running" : (task.Enabled ? "Enabled" : "Disabled");
			bool ran = TaskUtil.taskRan(task);
			ListViewItem lvi = new ListViewItem(new string[] {
				task.Name,
				Path.GetFileName(fileName),
				new UploadInfo(fileName, "", "", TaskUtil.GetFileType(task)).getFileTypeDisplay(),
				status,
				String.Join("; ", task.Definition.Triggers.Select(trigger => trigger.ToString())),
				ran ? task.LastRunTime.ToString("M/d/yyyy h:mm:ss tt") : "",
				TaskUtil.GetRunResult(task)
			});
			lvi.ToolTipText = fileName;
			return lvi;
		}

		//Get the current selected task.  May return null if none selected.
		private Task GetSelectedTask() {
			int index = SelectedIndex;
			return index == -1 ? null : tasks[index];
		}

		private void listView1_SelectedIndexChanged(object sender, EventArgs e) {
			if(TaskSelected != null) {
				TaskSelected(this, new TaskSelectedEventArgs(GetSelectedTask()));
			}
		}

		private void listView1_DoubleClick(object sender, EventArgs e) {
			Task task = GetSelectedTask();
			if(task != null && TaskDoubleClicked != null) {
				TaskDoubleClicked(this, new TaskSelectedEventArgs(task));
			}
		}

		//Rebuild the context menu for the selected task when it is opened; with nothing selected no
		//menu is shown.
		private void contextMenuStrip1_Opening(object sender, CancelEventArgs e) {
			Task task = GetSelectedTask();
			ToolStripItemCollection menuItems = contextMenuStrip1.Items;
			menuItems.Clear();
			taskContextMenuItems = (task != null && ContextMenuItemsCreator != null) ? ContextMenuItemsCreator(task) : null;
			if(taskContextMenuItems == null || taskContextMenuItems.Count == 0) {
				e.Cancel = true;
				return;
			}
			foreach(string key in taskContextMenuItems.Keys) {
				ToolStripMenuItem menuItem = new ToolStripMenuItem(key);
				menuItems.Add(menuItem);
				// A null handler shows the item but disables it.
				menuItem.Enabled = taskContextMenuItems[key] != null;
			}
		}

		//Invoke the handler of the clicked context menu item with the selected task.
		private void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e) {
			Task task = GetSelectedTask();
			TaskHandler handler;
			if(task != null && taskContextMenuItems.TryGetValue(e.ClickedItem.Text, out handler) && handler != null) {
				// The menu is closed first so it is gone before the handler can open a dialog.
				contextMenuStrip1.Close();
				handler(task);
			}
		}
		#endregion methods.
	}
}
