namespace welsaRio.DataSynchronizer.gui
{
    using welsaRio.Util;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Windows.Forms;
    using log4net;
    using log4net.Config;
    
    /// <summary>
    /// Control that contains a list of recently uploaded files.
    /// </summary>
    public partial class UploadListView : UserControl
    {
		#region variables.

		// The recently uploaded files.
		private List<UploadInfo> uploads = new List<UploadInfo>();

		private Dictionary<string, Action<UploadInfo>> uploadContextMenuItems;
		#endregion variables.
    	
		public UploadListView()
		{
			InitializeComponent();			
		}
		
		#region public properties.

		/// <summary>
        /// The recently uploaded workbooks.
        /// </summary>
		public List<UploadInfo> Uploads {
			// The setter rebuilds the list view; changing the returned list in place needs a call
			// to RefreshUploads.
			get { return uploads; } 
			set {
				uploads = value;
				RefreshUploads();
			}
		}
		
		/// <summary>
        /// Refresh the list of recently uploaded workbooks.
        /// </summary>
		public void RefreshUploads()
		{
			listView1.Items.Clear();
			// Clearing items drops the selection, so the menu is rebuilt with no upload.
			populateContextMenu(null);
			if(uploads != null) {
				ListViewItem lvi;
				foreach(UploadInfo up in uploads) {
					lvi = LVIFromUploadInfo(up);
					listView1.Items.Add(lvi);
				}
			}
		}
		
		//Construct a list view item for a given upload information.
		private ListViewItem LVIFromUploadInfo(UploadInfo upload) {
			ListViewItem lvi = new ListViewItem(
				new string[] {Path.GetFileName(upload.fileName), upload.getFileTypeDisplay(), upload.uploadTime, upload.uploadResults}
			, 0);
			
			lvi.ToolTipText = upload.fileName;
			return lvi;
		}

		/// <summary>
        /// Get/set the currently selected item of the list view.
        /// </summary>
		public int SelectedIndex {
			// The list allows one selection at most, so the first selected index is the selection;
			// -1 means none.
			get { return listView1.SelectedIndices.Count == 0 ? -1 : listView1.SelectedIndices[0];}
			set {
				foreach (int index in listView1.SelectedIndices) listView1.Items[index].Selected = false;
				// Throws if value is outside the current item range.
				if (value != -1) listView1.Items[value].Selected = true;
			}
		}

		#endregion public properties.

		#region methods.

		//Invoke the UploadSelected action (callback) when the user selects a different workbook.
		private void listView1_SelectedIndexChanged(object sender, EventArgs e) {
			
			UploadInfo upload = GetSelectedUpload();
			populateContextMenu(upload);
			if(UploadSelected != null) {
				UploadSelected(upload);
			}
		}
		
		//Invoke the UploadDoubleClicked action (callback) when the user double click on a workbook.
		private void listView1_DoubleClick(object sender, EventArgs e) {
			UploadInfo upload = GetSelectedUpload();
			if(upload != null && UploadDoubleClicked != null) {
				UploadDoubleClicked(upload);
			}
		}
		
		//Get the current selected UploadInfo.  May return null if none selected.
		private UploadInfo GetSelectedUpload() {
			UploadInfo upload = null;		       
			if(listView1.SelectedIndices.Count == 1) {
				// List view rows are built in the same order as uploads, so the index maps
				// straight back to the entry.
				upload = uploads[listView1.SelectedIndices[0]];
			}
			return upload;
		}
		
		/// <summary>
        /// Get the currently selected UploadInfo.  May return null if nothing is selected.
        /// </summary>
		public UploadInfo  SelectedUpload {
			get { 
				return GetSelectedUpload();
			}
		}
			
		/// <summary>
        /// Get/set the callback to call when the user selects a workbook.
        /// </summary>
		public Action<UploadInfo> UploadSelected = null;
		
		/// <summary>
        /// Get/set the callback to call when the user double clicks on a workbook.
        /// </summary>
		public Action<UploadInfo> UploadDoubleClicked = null;
		private UploadContextMenuItemsCreator uploadContextMenuItemsCreator;

		/// <summary>
        /// Callback that creates context menu items (upload, edit, run, etc.) given
		/// an upload.
        /// </summary>
		public UploadContextMenuItemsCreator ContextMenuItemsCreator {
			get { return uploadContextMenuItemsCreator; }
			set { uploadContextMenuItemsCreator = value; }
		}
		private Dictionary<string, Action<UploadInfo>> UploadContextMenuItems {
			get { return uploadContextMenuItems; }
			set { 
				// Menu text is the dictionary key, and ItemClicked uses it to look up the
				// callback, so keys must be unique display labels.
				uploadContextMenuItems = value;
				ToolStripItemCollection menuItems = contextMenuStrip1.Items;
				menuItems.Clear();
				if(value == null) {
					return;
				}
				
				ToolStripMenuItem menuItem;
				foreach(string key in value.Keys) {
					menuItem = new ToolStripMenuItem(key);
					menuItems.Add(menuItem);
					// A null callback shows the item but disables it.
					menuItem.Enabled = value[key] != null;
				}
			}
		}
		
		//Invoke a context sensitive menu item (callback).  For example, in an Excel workbook selecting
		//"Edit" will open the workbook for editing.
		private void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e) {
			ToolStripMenuItem clickItem = (ToolStripMenuItem) e.ClickedItem;
			UploadInfo upload = GetSelectedUpload();
			if(upload != null) {
				// Throws if the clicked text is missing from the current dictionary.
				Action<UploadInfo> callback = uploadContextMenuItems[clickItem.Text];
				if(callback != null) {
					// The menu is closed first so it is gone before the callback can open a
					// dialog.
					contextMenuStrip1.Close();
					callback(upload);
				}
			}
		}
		
		//Populate the context menu for the given workbook.  The context sensitive menu
		//items are provided by the given callback.
		private void populateContextMenu(UploadInfo upload) {
			if(ContextMenuItemsCreator != null) {
				UploadContextMenuItems = ContextMenuItemsCreator(upload);
			}
		}

		//Rebuild context menu when it is opened.
		private void contextMenuStrip1_Opening(object sender, CancelEventArgs e) {
			UploadInfo upload = GetSelectedUpload();
			if(upload == null) {
				// With nothing selected no menu is shown at all.
				e.Cancel = true;
			} else {
				if(ContextMenuItemsCreator != null) {
					UploadContextMenuItems = ContextMenuItemsCreator(upload);
				}
			}
		}
	    #endregion methods.
		
    }
}
