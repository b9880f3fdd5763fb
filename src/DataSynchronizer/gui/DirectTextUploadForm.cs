using System;

namespace welsaRio.DataSynchronizer.gui
{
    /// <summary>
    /// Chooses a text file and uploads it now, configuring it first when it has no saved
    /// configuration.
    /// </summary>
    public class DirectTextUploadForm : DirectUploadForm
    {
        public DirectTextUploadForm(Action<UploadInfo> uploaded)
            : base(uploaded, "text", "Upload Text File", "&Upload")
        {
        }
    }
}
