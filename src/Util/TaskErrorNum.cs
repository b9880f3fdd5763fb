namespace welsaRio.Util
{
    /// <summary>
    /// Task Scheduler HRESULT codes. The 0x0004 values are success codes and the 0x8004 values are
    /// errors; the type is uint because the error values exceed Int32.
    /// </summary>
    public enum TaskErrorNum : uint
    {
        /// <summary>
        /// <para>The task is ready to run at its next scheduled time.</para>
        /// </summary>
        SCHED_S_TASK_READY = 0x00041300,
        /// <summary>
        /// <para>The task is currently running.</para>
        /// </summary>
        SCHED_S_TASK_RUNNING = 0x00041301,
        /// <summary>
        /// <para>The task will not run at the scheduled times because it has been disabled.</para>
        /// </summary>
        SCHED_S_TASK_DISABLED = 0x00041302,
        /// <summary>
        /// <para>The task has not yet run.</para>
        /// </summary>
        SCHED_S_TASK_HAS_NOT_RUN = 0x00041303,
        /// <summary>
        /// <para>There are no more runs scheduled for this task.</para>
        /// </summary>
        SCHED_S_TASK_NO_MORE_RUNS = 0x00041304,
        /// <summary>
        /// <para>One or more of the properties required to run this task have not been set.</para>
        /// </summary>
        SCHED_S_TASK_NOT_SCHEDULED = 0x00041305,
        /// <summary>
        /// <para>The last run of the task was terminated by the user.</para>
        /// </summary>
        SCHED_S_TASK_TERMINATED = 0x00041306,
        /// <summary>
        /// <para>Either the task has no triggers or the existing triggers are disabled or not set.</para>
        /// </summary>
        SCHED_S_TASK_NO_VALID_TRIGGERS = 0x00041307,
        /// <summary>
        /// <para>Event triggers don't have set run times.</para>
        /// </summary>
        SCHED_S_EVENT_TRIGGER = 0x00041308,
        /// <summary>
        /// <para>Trigger not found.</para>
        /// </summary>
        SCHED_E_TRIGGER_NOT_FOUND = 0x80041309,
        /// <summary>
        /// <para>One or more of the properties required to run this task have not been set.</para>
        /// </summary>
        SCHED_E_TASK_NOT_READY = 0x8004130a,
        /// <summary>
        /// <para>There is no running instance of the task.</para>
        /// </summary>
        SCHED_E_TASK_NOT_RUNNING = 0x8004130b,
        /// <summary>
        /// <para>The Task Scheduler service is not installed on this computer.</para>
        /// </summary>
        SCHED_E_SERVICE_NOT_INSTALLED = 0x8004130c,
        /// <summary>
        /// <para>The task object could not be opened.</para>
        /// </summary>
        SCHED_E_CANNOT_OPEN_TASK = 0x8004130d,
        /// <summary>
        /// <para>The object is either an invalid task object or is not a task object.</para>
        /// </summary>
        SCHED_E_INVALID_TASK = 0x8004130e,
        /// <summary>
        /// <para>No account information could be found in the Task Scheduler security database for the task indicated.</para>
        /// </summary>
        SCHED_E_ACCOUNT_INFORMATION_NOT_SET = 0x8004130f,
        /// <summary>
        /// <para>Unable to establish existence of the account specified.</para>
        /// </summary>
        SCHED_E_ACCOUNT_NAME_NOT_FOUND = 0x80041310,
        /// <summary>
        /// <para>Corruption was detected in the Task Scheduler security database; the database has been reset.</para>
        /// </summary>
        SCHED_E_ACCOUNT_DBASE_CORRUPT = 0x80041311,
        /// <summary>
        /// <para>Task Scheduler security services are available only on Windows NT.</para>
        /// </summary>
        SCHED_E_NO_SECURITY_SERVICES = 0x80041312,
        /// <summary>
        /// <para>The task object version is either unsupported or invalid.</para>
        /// </summary>
        SCHED_E_UNKNOWN_OBJECT_VERSION = 0x80041313,
        /// <summary>
        /// <para>The task has been configured with an unsupported combination of account settings and run time options.</para>
        /// </summary>
        SCHED_E_UNSUPPORTED_ACCOUNT_OPTION = 0x80041314,
        /// <summary>
        /// <para>The Task Scheduler Service is not running.</para>
        /// </summary>
        SCHED_E_SERVICE_NOT_RUNNING = 0x80041315,
        /// <summary>
        /// <para>The task XML contains an unexpected node.</para>
        /// </summary>
        SCHED_E_UNEXPECTEDNODE = 0x80041316,
        /// <summary>
        /// <para>The task XML contains an element or attribute from an unexpected namespace.</para>
        /// </summary>
        SCHED_E_NAMESPACE = 0x80041317,
        /// <summary>
        /// <para>The task XML contains a value which is incorrectly formatted or out of range.</para>
        /// </summary>
        SCHED_E_INVALIDVALUE = 0x80041318,
        /// <summary>
        /// <para>The task XML is missing a required element or attribute.</para>
        /// </summary>
        SCHED_E_MISSINGNODE = 0x80041319,
        /// <summary>
        /// <para>The task XML is malformed.</para>
        /// </summary>
        SCHED_E_MALFORMEDXML = 0x8004131a,

        // Start of Task Scheduler v1.1 and v1.2 Error and Success codes

        SCHED_S_SOME_TRIGGERS_FAILED = 0x0004131b,
        /// <summary>
        /// The codes from here on belong to Task Scheduler 1.1 and 1.2 and have no summaries; the
        /// names follow the same success and error pattern.
        /// </summary>
        SCHED_S_BATCH_LOGON_PROBLEM = 0x0004131c,
        SCHED_E_TOO_MANY_NODES = 0x8004131d,
        SCHED_E_PAST_END_BOUNDARY = 0x8004131e,
        SCHED_E_ALREADY_RUNNING = 0x8004131f,
        SCHED_E_USER_NOT_LOGGED_ON = 0x80041320,
        SCHED_E_INVALID_TASK_HASH = 0x80041321,
        SCHED_E_SERVICE_NOT_AVAILABLE = 0x80041322,
        SCHED_E_SERVICE_TOO_BUSY = 0x80041323,
        SCHED_E_TASK_ATTEMPTED = 0x80041324,
        SCHED_S_TASK_QUEUED = 0x00041325,
        SCHED_E_TASK_DISABLED = 0x80041326,
        SCHED_E_TASK_NOT_V1_COMPAT = 0x80041327,

        // End of Task Scheduler v1.1 and v1.2 Error and Success codes

        SCHED_E_START_ON_DEMAND = 0x80041328
    }

    /// <summary>
    /// Handler that acts on one scheduled task, such as a context-menu action.
    /// </summary>
    public delegate void TaskHandler(Microsoft.Win32.TaskScheduler.Task task);  
}
