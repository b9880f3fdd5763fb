/*
 * Uploads one file to the welsaRio server and records the outcome. UploadFile picks the status
 * file, runs LoginAndUpload, turns the status into an int, logs it and writes status and message
 * to the status file. LoginAndUpload checks that the file exists and logs in with the registry
 * credentials. It then checks the server's flags and either uploads the file directly or passes
 * Excel files to UploadWorkbook, logging the session out in a finally block once login has
 * succeeded. UploadWorkbook may switch to a workbook extract and a new session, handing the new id
 * back by ref.
 */
using System;
using System.Collections.Generic;
using System.IO;
using welsaRio.Util;
using welsaRio.WbExtract;

namespace welsaRio.uploader
{
    public partial class FileUploader
    {
        /// <summary>
        /// Uploads the file with the credentials saved in the registry and writes status= and
        /// message= to the status file, by default the file's one in the status folder. The
        /// results hold "status" as an int and "message".
        /// </summary>
        public static Dictionary<string, object> UploadFile(string fileName, string statusFileName, string fileType)
        {
            if (String.IsNullOrEmpty(statusFileName))
            {
                statusFileName = MiscUtil.GetFullStatusFileName(fileName);
            }

            Dictionary<string, object> results = LoginAndUpload(fileName, fileType);
            // Statuses come back as ErrorNum values or as ints depending on the path;
            // Convert.ToInt32 gives callers and the status file a single int type.
            results["status"] = Convert.ToInt32(results["status"]);
            logger.Debug("UploadFile(): " + fileName + " status=" + results["status"] + " message=" + results["message"]);

            MiscUtil.WriteDictionaryFile(statusFileName, new Dictionary<string, object>() {
                { "status", results["status"] }, { "message", results["message"] } });
            return results;
        }

        private static Dictionary<string, object> CreateResults(object status, string message)
        {
            return new Dictionary<string, object>() { { "status", status }, { "message", message } };
        }

        private static Dictionary<string, object> LoginAndUpload(string fileName, string fileType)
        {
            if (!File.Exists(fileName))
            {
                // This return comes before login, so there is no session to log out.
                return CreateResults(ErrorNum.FILE_NOT_ACCESSIBLE_FAILURE, ErrorUtil.GetRunResultMessage((int)ErrorNum.FILE_NOT_ACCESSIBLE_FAILURE));
            }

            Dictionary<string, object> loginResults = FileUploaderHelper.login(CredentialUtil.GetCredentialsFromRegistry());
            if ((int)loginResults["status"] != FileUploaderHelper.OK_STATUS)
            {
                // A failed login returns its own results before the try block, so no logout is
                // attempted.
                return loginResults;
            }

            string sessionId = (string)loginResults["sessionId"];
            // From here on, every return, including the workbook path, passes through the finally
            // block and logs out sessionId.
            try
            {
                if (!(bool)loginResults["autouploadEnabled"])
                {
                    return CreateResults(FileUploaderHelper.DISABLED_STATUS, "Automatic uploads are disabled on the welsaRio server.");
                }

                if (fileType == "excel")
                {
                    // sessionId is passed by ref because UploadWorkbook may log in again; the
                    // finally block must then log out the new session rather than the one already
                    // closed.
                    return UploadWorkbook(fileName, loginResults, ref sessionId);
                }

                if (!(bool)loginResults["importedFilesSupported"])
                {
                    return CreateResults(ErrorNum.UNKNOWN_CONTENT_FAILURE, "The welsaRio server does not accept " + fileType + " file uploads.");
                }
                return FileUploaderHelper.uploadFile(sessionId, fileName, fileType);
            }
            finally
            {
                FileUploaderHelper.logout(sessionId);
            }
        }

        /// <summary>
        /// Uploads the workbook extract when the server takes extracts and an ACE provider is
        /// installed, else the workbook itself. A long extract gets a new session, since the first
        /// one may have expired meanwhile.
        /// </summary>
        private static Dictionary<string, object> UploadWorkbook(string fileName, Dictionary<string, object> loginResults, ref string sessionId)
        {
            bool useWbExtract = FileUploaderHelper.wbExtractUploadSupported(loginResults) && MiscUtil.FindACEProvider() != null;
            string uploadFileName = fileName;
            string maxSizeKey = "maxWorkbookSize";

            if (useWbExtract)
            {
                DateTime extractStart = DateTime.Now;
                // The version is chosen from the list of extract versions that the login reports
                // the server supports.
                int version = WbExtractor.GetMaxSupportedWbExtractVersion((List<int>)loginResults["wbExtractVersionsSupported"]);
                WbExtractor wbExtractor = new WbExtractor(fileName, new Action<string>(msg => logger.Debug(msg)));
                Results extractResults = wbExtractor.Extract(version);
                if (!extractResults.ResultsValid())
                {
                    object message;
                    // If the failed results hold no "message", message stays null and the returned
                    // message is null.
                    extractResults.TryGetValue("message", out message);
                    return CreateResults(extractResults["status"], (string)message);
                }

                // For example, an extract that took 25 minutes gets a new session whenever the
                // threshold is below 25.
                if ((DateTime.Now - extractStart).TotalMinutes > RELOGIN_THRESHOLD_MINUTES)
                {
                    FileUploaderHelper.logout(sessionId);
                    Dictionary<string, object> reloginResults = FileUploaderHelper.login(CredentialUtil.GetCredentialsFromRegistry());
                    // sessionId is assigned before the status check, so the caller's finally block
                    // logs out whatever this login returned; the old session was already logged
                    // out above.
                    sessionId = (string)reloginResults["sessionId"];
                    if ((int)reloginResults["status"] != FileUploaderHelper.OK_STATUS)
                    {
                        return reloginResults;
                    }
                }

                uploadFileName = wbExtractor.GetWbExtractFileName();
                maxSizeKey = "maxWbExtractSize";
            }

            long size = new FileInfo(uploadFileName).Length;
            // The size and flags still come from the first login's results. The check is skipped
            // when the server sent no limit. For example, a 12,000,000-byte extract against a
            // 10,000,000-byte limit returns MAX_SIZE_EXCEEDED.
            if (loginResults.ContainsKey(maxSizeKey) && size > (long)loginResults[maxSizeKey])
            {
                return CreateResults(FileUploaderHelper.MAX_SIZE_EXCEEDED, "The upload of " + Path.GetFileName(fileName) + " is "
                    + MiscUtil.toMB(size) + ", more than the " + MiscUtil.toMB((long)loginResults[maxSizeKey]) + " the welsaRio server accepts.");
            }

            // The type stays "excel" for an extract too; the last argument tells the helper which
            // kind of file it is.
            return FileUploaderHelper.uploadFile(sessionId, uploadFileName, "excel", useWbExtract);
        }
    }
}
