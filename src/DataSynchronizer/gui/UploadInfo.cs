namespace welsaRio.DataSynchronizer.gui
{

    using welsaRio.Util;
    using System;
    using System.Collections.Generic;
    using log4net;
    using Microsoft.Win32;
    
    /// <summary>
    /// Represents an upload in the list in the GUI. Stored in the registry and moved
    /// around to the top if they are updated.
    /// </summary>
    public class UploadInfo
    {    	
		#region variables.

		public string fileName = "";
		public string fileType = "excel";
		public string uploadTime = "";
		public string uploadResults = "";

		static readonly ILog logger = LogManager.GetLogger(typeof(UploadInfo));
		/// <summary>
		/// Registry key for the current user.
		/// </summary>
		private static RegistryKey userKey = null;
		#endregion variables.

		#region constructors.

		/// <summary>
		/// Constructor for the UploadInfo.
		/// </summary>
		/// <param name="fileName">File name of the workbook uploaded.</param>
		/// <param name="uploadTime">Time of the last upload.</param>
		/// <param name="uploadResults">Results of the last upload.</param>
		public UploadInfo(string fileName, DateTime uploadTime, string uploadResults, string fileType = "excel")
			: this(fileName, uploadTime.ToString("M/d/yyyy h:mm:ss tt"), uploadResults, fileType)
			{			
			}
		
		/// <summary>
		/// Constructor for the UploadInfo.
		/// </summary>
		/// <param name="fileName">File name of the workbook uploaded.</param>
		/// <param name="uploadTime">Time of the last upload.</param>
		/// <param name="uploadResults">Results of the last upload.</param>
		public UploadInfo(string fileName, string uploadTime, string uploadResults, string fileType = "excel")
		{
			// The time string is stored as given, so callers choose its format.
			this.fileName = fileName;
			this.uploadTime = uploadTime;
			this.uploadResults = uploadResults;
			this.fileType = fileType;
		}

		/// <summary>
		/// Build an upload info from a string.
		/// </summary>
		public UploadInfo(String str)
		{
			// Format is file|time|results[|type], as written by ToString; a string with fewer than
			// three fields throws.
			string[] fields = str.Split('|');
			fileName = fields[0];
			uploadTime = fields[1];
			uploadResults = fields[2];
			// Three-field entries keep the default "excel".
			if(fields.Length > 3) {
				fileType = fields[3];
				if(fileType == "") { //The first version of this software did not set the file type.
					fileType = "excel";
				}
			}
		}
		
		/// <summary>
		/// Static constructor. Reads the static user key variables.
		/// </summary>
		static UploadInfo()
		{
			// This may fail if the user does not have write access to the registry.
			try {
				// CreateSubKey also opens an existing key; when it fails userKey stays null and
				// both load and save do nothing.
				userKey = Registry.CurrentUser.CreateSubKey("Software\\" + RegUtil.IDB_KEY +"\\"+ RegUtil.APP_KEY);
			} catch(System.UnauthorizedAccessException e) {
				userKey = null;
				String userName = Environment.UserName;
				logger.Error("UploadInfo(): User " + userName + " has insufficient permissions to access registry." + e);
			}
		}
		#endregion constructors.

		#region public methods.
		/// <summary>
        /// Get recently uploaded workbooks.
        /// </summary>
        /// <returns>A list of the workbooks.</returns>
		public static List<UploadInfo> GetUploadInfos()
		{
			List<UploadInfo> list = new List<UploadInfo>();
			if(userKey != null) {
				string[] entries = (string[]) userKey.GetValue("uploads", new string[0]);
				UploadInfo up;
				foreach(string s in entries) {
					up = new UploadInfo(s);
					// Entries whose file no longer exists are dropped, and the next save removes
					// them from the registry.
					if(System.IO.File.Exists(up.fileName)) {
						list.Add(up);
					}
				}
			}
			return list;
		}
	
		/// <summary>
        /// Save the uploaded files information to registry.
        /// </summary>
        /// <param name="uploadInfos">List of uploaded files</param>
		public static void SaveUploadInfos(List<UploadInfo> uploads)
		{
			if(userKey != null) {
				string[] entries = new string[uploads.Count];
				for(int i=0; i < uploads.Count; i++) {
					entries[i] = uploads[i].ToString();
				}
				
				// The whole list replaces the stored value, so its order is the order shown next
				// time.
				userKey.SetValue("uploads", entries, RegistryValueKind.MultiString);
			}
		}

		#endregion public methods.
		
		public string getFileTypeDisplay() {
			switch(fileType) {
				case "excel" :
					return "Excel Workbook";
					
				case "text" :
					return "Text File";					

				default:
					return "";
			}
		}
    
		#region overrides.
		public override String ToString()
		{
			// Null fields become empty, and an empty type is saved as "excel", so a saved entry
			// always has four fields.
			return (fileName==null?"":fileName) + "|" +
				   (uploadTime==null?"":uploadTime) + "|" +
				   (uploadResults==null?"":uploadResults)
				   + "|" + (fileType==null || fileType == ""?"excel":fileType);
		}
		#endregion overrides.
	}
}
