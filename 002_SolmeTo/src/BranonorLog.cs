/*
 * Provides a small holder for a disc's ID and title, and a static file logger used across the
 * add-in. Log.Initialise should run first: it records the application name and reads the per-user
 * log level from the registry through HKCU. Until then the name is "Unset" and the level is 0.
 * Each WriteEntry overload drops entries above that level, then appends a line or block to a
 * per-user file under the temp folder, creating the folder when it is missing. One shared lock
 * keeps the appends inside the process from overlapping. The exception overload also traces the
 * exception and hands it back to the caller.
 */
#region Using directives

using System;
using System.IO;
using Microsoft.MediaCenter;
using Microsoft.MediaCenter.UI;
using System.Xml.Serialization;

using ehiProxy;
using Microsoft.Win32;

#endregion

namespace SolmeTo
{
    /// <summary>
    /// Read-only pair of a disc ID and its title, as AddInCommon.GetDvdContentData returns it for a
    /// dvdid.xml path; both values are fixed at construction.
    /// </summary>
    internal class DvdIdXML
    {
        private string m_dvdid = "";
        private string m_title = "";

        internal DvdIdXML(string dvdid, string title)
        {
            m_dvdid = dvdid;
            m_title = title;
        }

        internal string DvdId
        {
            get { return m_dvdid; }
        }

        internal string Title
        {
            get { return m_title; }
        }
    }

    public class Log
    {
        /// <summary>
        /// Folder that holds every log file; each user and application name gets its own file
        /// inside it.
        /// </summary>
        private static string g_logpath = Path.GetTempPath() + "\\MediaCenterPluginLogs";
        /// <summary>
        /// Name used in log file names. It is public and also settable through ApplicationName, so
        /// Initialise is not its only writer.
        /// </summary>
        public static string s_appname = "Unset";
        /// <summary>
        /// Highest level still written. An entry is logged when its level is at most this value, so
        /// with the default 0 only level-0 entries pass.
        /// </summary>
        static int s_loglevel = 0;
        /// <summary>
        /// Guards the appends of all three WriteEntry overloads, which can target the same file.
        /// </summary>
        static readonly object s_lock = new object();

        /// <summary>
        /// Private constructor: the class is used only through its static members.
        /// </summary>
        private Log()
        {
        }

        /// <summary>
        /// Deletes the current user's log for s_appname, so the next entry starts a new file.
        /// </summary>
        public static void Clear()
        {

            // The file name is "<user>_<app>.log", for example "Bob_SolmeTo.log", so each user of
            // the machine has a separate log.
            string logfilename = String.Format("{0}_{1}.log", System.Environment.UserName, s_appname);
            string logfile = Path.Combine(g_logpath, logfilename);
            string logdir = Path.GetDirectoryName(logfile);
            if (Directory.Exists(logdir) == false)
            {
                Directory.CreateDirectory(logdir);
            }

            // The folder was created just above, so the delete does not fail on a missing
            // directory, and deleting a file that does not exist raises no error.
            File.Delete(logfile);
        }


        public static void Initialise(string applicationname)
        {
            s_appname = applicationname;
            string key = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Media Center\Plugins";

            // An empty name gives level 0 without reading the registry, so only level-0 entries
            // are written.
            if (ApplicationName == "")
            {
                s_loglevel = 0;
            }
            else
            {
                string path = Path.Combine(key, ApplicationName);
                // Reads the DWORD LogLevel under Plugins\<name> in the current user's hive; a
                // missing key or value keeps 0. For example, LogLevel 2 lets levels 0 to 2 through
                // and drops level 3.
                s_loglevel = HKCU.ReadDWORD(path, "LogLevel", 0);
            }
        }

        /// <summary>
        /// Writes one timestamped line to &lt;user&gt;_&lt;ApplicationName&gt;.log when loglevel
        /// passes the filter. The timestamp is joined to the front of the format string before
        /// formatting, so args fill the caller's placeholders as usual.
        /// </summary>
        public static void WriteEntry(int loglevel, string format, params object[] args)
        {
            if (s_loglevel < loglevel)
                return;

            string user = System.Environment.UserName;
            // The "HH" format is a 24-hour clock, so entries sort by their time.
            string timestamp = String.Format("{0:yyyy/MM/dd HH:mm:ss}: ", DateTime.Now);
            string content = String.Format(timestamp + format, args);
            string logfilename = String.Format("{0}_{1}.log", user, ApplicationName);
            string logfile = Path.Combine(g_logpath, logfilename);
            string logdir = Path.GetDirectoryName(logfile);
            if (Directory.Exists(logdir) == false)
            {
                Directory.CreateDirectory(logdir);
            }

            // The file is opened in append mode and closed after each entry, so the file is never
            // left open between entries; writers take turns.
            lock (s_lock)
                File.AppendAllText(logfile, content + Environment.NewLine);
        }


        /// <summary>
        /// Same as the overload above, but writes to &lt;user&gt;_&lt;sublog&gt;.log, giving the
        /// caller a separate file under the same level filter.
        /// </summary>
        public static void WriteEntry(string sublog, int loglevel, string format, params object[] args)
        {
            if (s_loglevel < loglevel)
                return;

            string user = System.Environment.UserName;
            string timestamp = String.Format("{0:yyyy/MM/dd hh:mm:ss}: ", DateTime.Now);
            string content = String.Format(timestamp + format, args);
            string logfilename = String.Format("{0}_{1}.log", user, sublog);
            string logfile = Path.Combine(g_logpath, logfilename);
            string logdir = Path.GetDirectoryName(logfile);
            if (Directory.Exists(logdir) == false)
            {
                Directory.CreateDirectory(logdir);
            }

            lock (s_lock)
                File.AppendAllText(logfile, content + Environment.NewLine);
        }


        /// <summary>
        /// Logs an exception as a multi-line block and returns the same object, so a caller can
        /// write throw Log.WriteEntry(level, ex). When the level filter drops the entry, the
        /// exception comes back with no file write, no Data stamp and no trace.
        /// </summary>
        public static Exception WriteEntry(int loglevel, Exception e)
        {
            if (s_loglevel < loglevel)
                return e;

            string user = System.Environment.UserName;
            string message = e.Message;
            string timestamp = String.Format("{0:yyyy/MM/dd hh:mm:ss}: {1}", DateTime.Now, message);
            // Text written when there is no inner exception or it has no stack trace.
            string innerstacktrace = "BRANONOR ADD-IN EXCEPTION";
            // An exception that was never thrown has a null StackTrace; the text NULL is written
            // in its place.
            string stacktrace = "NULL";
            if (e.StackTrace != null)
                stacktrace = e.StackTrace;

            if (e.InnerException != null)
            {
                if (e.InnerException.StackTrace != null)
                    innerstacktrace = e.InnerException.StackTrace;
            }

            string content = String.Format("{0} : {1} Exception: {2}\n\nMessage: {3}\n\nStack Trace: {4}\n\nStack Trace: {5}", timestamp, ApplicationName, user, message, stacktrace, innerstacktrace);
            string logfilename = String.Format("{0}_{1}.log", user, ApplicationName);
            string logfile = Path.Combine(g_logpath, logfilename);
            string logdir = Path.GetDirectoryName(logfile);
            if (Directory.Exists(logdir) == false)
            {
                Directory.CreateDirectory(logdir);
            }

            lock (s_lock)
                File.AppendAllText(logfile, content + Environment.NewLine);

            // Stamps the exception with the UTC time it was logged, and the stamp travels with the
            // exception when it is rethrown.
            e.Data["ExecutionTime"] = DateTime.UtcNow;

            // Make sure we trace the failure. This is necessary because watson is not wired up to receive 
            // x-proc faults, and so most x-proc faults will get swallowed silently.
            System.Diagnostics.Trace.WriteLine(e);

            return e;
        }

        /// <summary>
        /// Reads and writes the same field as s_appname; two of the WriteEntry overloads build the
        /// file name from it.
        /// </summary>
        public static string ApplicationName
        {
            get
            {
                return s_appname;
            }

            set
            {
                s_appname = value;
            }
        }
    }
}
