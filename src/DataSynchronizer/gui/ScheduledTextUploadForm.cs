using Microsoft.Win32.TaskScheduler;

namespace welsaRio.DataSynchronizer.gui
{
    /// <summary>
    /// Chooses a text file and schedules its upload, configuring it first when it has no saved
    /// configuration.
    /// </summary>
    public class ScheduledTextUploadForm : ScheduledUploadForm
    {
        public ScheduledTextUploadForm(TaskService ts)
            : base(ts, "text", "Schedule Text File Upload")
        {
        }
    }
}
