/*
 * Extracts the workbook named by the first argument and reports the outcome in three ways: a log
 * file, a status file of status= and message= lines, and the process exit code. Both files are
 * named after the workbook without its extension and are created by relative path.
 */
using System;
using System.IO;
using welsaRio.Util;

namespace welsaRio.WbExtract
{
    class Program
    {
       
        /// <summary>
        /// Set only inside Main's using block, so WriteLogMessage works only while that block holds
        /// the writer open.
        /// </summary>
        static private StreamWriter logFile;
        public static void WriteLogMessage(String msg)
        {
            logFile.WriteLine(msg);
        }

        private static void WriteStatus(Results results, String statusFileName)
        {
            using (StreamWriter file = new StreamWriter(statusFileName))
            {
                int status = results.ContainsKey("status") ? (int)(results["status"]) : Results.SUCCESS;
                // Results(int) sets no message entry, so a missing message is written as an empty
                // string.
                String message = results.ContainsKey("message") ? (String)(results["message"]): "";

                file.WriteLine("status=" + status);
                file.WriteLine("message=" + message.Replace(@"\", @"\\"));
            }
        }


        static void Main(String[] args)
        {
            String wbPath = args[0];
            
            String logFileName = Path.GetFileNameWithoutExtension(wbPath) + ".log";
            String statusFileName = Path.GetFileNameWithoutExtension(wbPath) + ".status";

            Results results = null;

            // Assigning the static field as well lets WriteLogMessage in the catch write to this
            // same file.
            using (StreamWriter logFile = Program.logFile = new StreamWriter(logFileName))
            {
                try
                {
                    WbExtractor wbExtractor = new WbExtractor(wbPath, logFile);

                    results = wbExtractor.Extract();
                }
                catch (Exception e)
                {
                    WriteLogMessage("An error occurred while processing " + wbPath + ":" + e.Message);
                    // Extract turns its own errors into Results, so this path is reached mainly
                    // when the WbExtractor constructor throws and results is still null.
                    if (results == null)
                    {
                        results = new Results(Results.ERROR, e.Message);
                    }
                }
                finally
                {
                    WriteStatus(results, statusFileName);
                }
            }

            // The exit code equals the status, so an ERROR result ends the process with -1.
            int status = results != null ? (int)results["status"] : Results.SUCCESS;
            Environment.Exit(status);
        }
    }
}
