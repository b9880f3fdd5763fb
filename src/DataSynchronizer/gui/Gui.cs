/*
 * Declares two delegate types that take a scheduled task or an UploadInfo and return string-keyed
 * handlers that act on that item.
 */
using welsaRio.Util;
using Microsoft.Win32.TaskScheduler;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace welsaRio.DataSynchronizer.gui
{
    public delegate Dictionary<string, TaskHandler> TaskContextMenuItemsCreator(Microsoft.Win32.TaskScheduler.Task task);

    public delegate Dictionary<string, Action<UploadInfo>> UploadContextMenuItemsCreator(UploadInfo upload);
}    
