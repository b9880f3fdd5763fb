/*
 * Turns a workbook into a .wbx file in the temp directory. The workbook is copied to a temporary
 * name, read through the OLEDB reader into a DataSet, then written by DataSetWriter in the
 * requested format version. Results carries the outcome as dictionary entries: status, an optional
 * message, and the reader's dataSet. Logging goes through one Action<string>, either built from a
 * StreamWriter or passed in directly.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using welsaRio.Util;

namespace welsaRio.WbExtract 
{
    public class Results : Dictionary<string, object>
    {
        public const int SUCCESS = 0;
        public const int ERROR = -1;

        public bool ResultsValid(){
            // Requires a status entry; the parameterless constructor leaves none, and the indexer
            // then throws KeyNotFoundException.
            return ((int)this["status"] == SUCCESS);
        }

        public Results():base() { }
        public Results(int status, String message = ""):this(){
            this["status"] = status;
            this["message"] = message;
        }
        /// <summary>
        /// Overload resolution picks this one for a one-argument call, so no message entry is set.
        /// </summary>
        public Results(int status) : this()
        {
            this["status"] = status;
        }        
    }

    public class WbExtractor
    {
        private StreamWriter logFile;
        private Action<string> logAction;
        private string path;
        public static string message = "";
        public static int status = 0;

        public void WriteLogMessage(string msg)
        {
            logFile.WriteLine(msg);
        }

        private static void WriteStatus( string statusFileName)
        {
            using (StreamWriter file = new StreamWriter(statusFileName))
            {
                file.WriteLine("status=" + status);
                file.WriteLine("message=" + message.Replace(@"\", @"\\"));
            }
        }

		// puts the largest number at the start of the list
		public static void sortDecreasing(List<int> list)
		{			
			if (list == null || list.Count == 0) return;
			// Sorts ascending, then reverses only when the ends differ, e.g. [1,3,2] becomes
			// [1,2,3] and then [3,2,1].
			list.Sort();	
			if (list[0] < list[list.Count - 1]) {
				list.Reverse ();
			}
		}

        // largest supported version is first
        public static List<int> GetSupportedWbExtractVersions()
        {
            return DataSetWriter.GetSupportedWbExtractVersions();
        }        

        public static int GetMaxSupportedWbExtractVersion(List<int> serverSupportedVersions)
        {
            // The writer's list is newest first, so Find returns the highest common version, e.g.
            // local [1] and server [2,1] gives 1. With no overlap it returns 0, which Extract
            // treats as the newest local version.
            return DataSetWriter.GetSupportedWbExtractVersions().Find(version => serverSupportedVersions.Contains(version));    
        }

        private String outputDir = MiscUtil.GetTempDirectory();
        public WbExtractor(String path, Object logAction)
        {
            // A StreamWriter is wrapped through WriteLogMessage; any other argument must be an
            // Action<string>.
            if (logAction is StreamWriter)
            {
                this.logFile = (StreamWriter)logAction;
                this.logAction = WriteLogMessage;
            }
            else
            {
                this.logAction = (Action<string>)logAction;
            }
            this.path = path;
        }

        public Results Extract(int version = 0)
        {
            // Computed outside the try, so a failure here propagates instead of becoming an ERROR
            // result.
            String outputFileName = GetWbExtractFileName();
            String tempFilePath = null;
            

            try
            {
                logAction("Extract(): Start = " + DateTime.Now);

                // Need to copy the source file as it is locked by Excel and accessing it while locked causes failure in WbExtractor
                tempFilePath = Path.Combine(MiscUtil.GetTempDirectory(), Path.GetFileNameWithoutExtension(path) + "." + DateTime.Now.Ticks.GetHashCode());
                File.Copy(path, tempFilePath, true);

                WbReader wbReader = WbReader.GetReader("OLEDB", tempFilePath);
                wbReader.SetLogWriter(logAction);
                Results results = wbReader.Read();

                // A failed read is returned unchanged, and nothing is written.
                if (!results.ResultsValid())
                {
                    return results;
                }

                DataSet ds = (DataSet)results["dataSet"];
                // Names the data set after the original file, not the temporary copy, so the
                // written file carries the source name.
                ds.DataSetName = Path.GetFileName(path);

                DataSetWriter dataSetWriter = new DataSetWriter(outputFileName);
                dataSetWriter.SetLogWriter(logAction);
                results = dataSetWriter.Write(ds, version);

                ds.Dispose();
                ds = null;

                return results;
            }
            catch (Exception e)
            {
                logAction("Extract(): An error occurred while processing " + path + ":" + e.Message);
                return new Results(Results.ERROR, e.Message); 
            }
            finally
            {
                // Delete Temp File
                if (tempFilePath != null)
                {
                    // Runs after both success and failure; tempFilePath stays null if the try
                    // failed before it was set.
                    File.Delete(tempFilePath);
                }
     
                logAction("Extract(): End = " + DateTime.Now);
            }
        }

        public String GetWbExtractFileName()
        {
            return Path.Combine(outputDir, MiscUtil.NormalizeName(path)) + ".wbx";
        }

        
    }
}
