using System.Diagnostics;

namespace WelnoNix.Common
{
    public static class LogHelper
    {
        /// <summary>
        /// Writes an event under the source "WelnoNix" in the Application log, registering the
        /// source on first use.
        /// </summary>
        public static void Log(string sEvent, EventLogEntryType entryType, int eventId)
        {
            const string sLog = "WelnoNix";
            const string sSource = "Application";

            // Checking for and creating an event source can need administrative rights, so this
            // can throw for an unprivileged user.
            if (!EventLog.SourceExists(sLog))
            {
                EventLog.CreateEventSource(sLog, sSource);
            }
            EventLog.WriteEntry(sLog, sEvent, entryType, eventId);
        }
    }
}
