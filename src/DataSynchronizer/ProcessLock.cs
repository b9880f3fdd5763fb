using System;
using System.Diagnostics;
using System.IO;

namespace welsaRio.DataSynchronizer
{
    /// <summary>
    /// A lock on a name that one process holds at a time, from its creation until Dispose. It is a
    /// file in the temp folder holding the id of the process that has it, since a named Mutex is
    /// not shared between processes everywhere; the file of a process that ended without
    /// releasing it is taken over.
    /// </summary>
    class ProcessLock : IDisposable
    {
        private string lockFileName;
        private bool alreadyExists = true;

        public ProcessLock(string name)
        {
            lockFileName = Path.Combine(Path.GetTempPath(), name + ".lock");
            for (int attempt = 0; attempt < 2 && alreadyExists; attempt++)
            {
                try
                {
                    using (StreamWriter writer = new StreamWriter(new FileStream(lockFileName, FileMode.CreateNew)))
                    {
                        writer.Write(Process.GetCurrentProcess().Id);
                    }
                    alreadyExists = false;
                }
                catch (IOException)
                {
                    if (holderRunning())
                    {
                        break;
                    }
                    File.Delete(lockFileName);
                }
            }
        }

        /// <summary>
        /// True when another process holds the lock, which this one then does not.
        /// </summary>
        public bool AlreadyExists
        {
            get { return alreadyExists; }
        }

        /// <summary>
        /// A file without a readable id is taken as being written by its holder.
        /// </summary>
        private bool holderRunning()
        {
            int id;
            if (!Int32.TryParse(File.ReadAllText(lockFileName), out id))
            {
                return true;
            }
            try
            {
                return !Process.GetProcessById(id).HasExited;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        public void Dispose()
        {
            if (!alreadyExists)
            {
                File.Delete(lockFileName);
                alreadyExists = true;
            }
        }
    }
}
