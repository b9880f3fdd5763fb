using Microsoft.Win32.TaskScheduler;
using welsaRio.Util;

namespace welsaRio.DataSynchronizer.gui
{
    /// <summary>
    /// Chooses an Excel workbook and schedules its upload: OK registers a task for it in the
    /// welsaRio\cloud folder, which Task then returns.
    /// </summary>
    public class ScheduledUploadForm : DirectUploadForm
    {
        private TaskService ts;

        private Task task = null;

        public ScheduledUploadForm(TaskService ts)
            : this(ts, "excel", "Schedule Excel File Upload")
        {
        }

        protected ScheduledUploadForm(TaskService ts, string fileType, string title)
            : base(null, fileType, title, "OK")
        {
            this.ts = ts;
        }

        public Task Task
        {
            get { return task; }
        }

        protected override void accept(string fileName)
        {
            task = TaskUtil.CreateAndRegisterIdbTask(ts, fileName, fileType);
        }
    }
}
