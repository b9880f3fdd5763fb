using log4net;
using log4net.Repository.Hierarchy;
using System.Windows.Forms;

using Microsoft.Win32.TaskScheduler;

namespace welsaRio.Util
{
    /// <summary>
    /// Codes 0 to 5 and 20003 are marked as fixed; the 20000 range groups network, file and content
    /// failures.
    /// </summary>
    public enum ErrorNum
    {
        OPERATION_SUCCESSFUL = 0,  //Do not change this value
        ACCESS_FAILURE = 1,  //Do not change this value
        LOGIN_FAILURE = 2,  //Do not change this value
        UPLOADEXCEL_FAILURE = 3,  //Do not change this value
        LOGOUT_FAILURE = 4,     //Do not change this value
        UNKNOWN_FAILURE = 5,     // Do not change this value

        NETWORK_FAILURE = 20000,  //Use this value for any issue with the network connection/communication
        FILE_NOT_ACCESSIBLE_FAILURE = 20001,  //Can't read file
        UNKNOWN_CONTENT_FAILURE = 20002,     //If file doesn't conform to any supported format return this value
        UPLOAD_FAILURE = 20003  //Do not change this value
    }

    /// <summary>
    /// Types that can serialize themselves to a JSON string.
    /// </summary>
    interface IJSONAble
    {
        string toJSON();
    }
}
