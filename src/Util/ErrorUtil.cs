/*
 * Turns an integer run result into a sentence for the user. Values that match ErrorNum members
 * named in the switch get fixed upload messages, and any other value is treated as a Win32 error
 * code and described by its system text.
 */
using System;
using System.ComponentModel;

namespace welsaRio.Util
{
    public class ErrorUtil
    {
        public static string GetRunResultMessage(int runResult)
        {
            String message;
            // The int is cast to ErrorNum without a range check, so any value not named in a case,
            // including undefined ones, falls through to default.
            switch ((ErrorNum) runResult)
            {
                case ErrorNum.OPERATION_SUCCESSFUL:
                    message = "The Excel workbook has been successfully uploaded.";
                    break;
                case ErrorNum.LOGIN_FAILURE:
                    message = "welsaRio authentication failed.";
                    break;
                case ErrorNum.UPLOADEXCEL_FAILURE:
                    message = "The Excel workbook did not upload properly. Please confirm your file is an Excel workbook with valid named ranges defined.";
                    break;
                case ErrorNum.UNKNOWN_FAILURE:
                    message = "An unexpected error occurred when uploading your Excel spreadsheet.";
                    break;
                case ErrorNum.NETWORK_FAILURE:
                    message = "Unable to connect to the welsaRio server.";
                    break;
                case ErrorNum.FILE_NOT_ACCESSIBLE_FAILURE:
                    message = "The Excel spreadsheet to be uploaded is not accessible. Please confirm the file exists, you have the appropriate permissions to it and the file is not open.";
                    break;
                case ErrorNum.UPLOAD_FAILURE:
                    message = "Your spreadsheet could not be uploaded to the server. Please try again or use the welsaRio Admin application of the welsaRio Data Hub directly.";
                    break;
                default:
                    // Win32Exception(int) looks up the system message text for the code. A period
                    // is appended only when the text lacks one, so every message ends in exactly
                    // one, e.g. "X" becomes "X." while "X." stays as it is.
                    Win32Exception e = new Win32Exception(runResult);
                    message = e.Message;
                    if (!message.EndsWith(".")) {
                        message += ".";
                    }
                    break;
            }
            return message;
        }
    }
}
