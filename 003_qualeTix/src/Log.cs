/*
 * Appends timestamped lines to a single text log file, with every member static. Initialise first
 * sets ApplicationName, which turns the bare file name into a full path in a folder under the
 * application's base directory, then deletes any old log there. WriteEntry builds one line from
 * the fixed prefix, a timestamp and the caller's format, and opens, appends and closes the file
 * for each entry.
 */
using System;
using System.IO;

namespace qualeTix
{
    /// <summary>
    /// Text file log.
    /// </summary>
    public class Log
    {
        private static string s_logfilename = "qualetix.log";
        /// <summary>
        /// Prefix for every entry; setting ApplicationName does not change it.
        /// </summary>
        public static string s_appname = "Service";
        /// <summary>
        /// Entries below this level are dropped, so at 0 every non-negative level is written.
        /// </summary>
        private static int s_errlevel = 0;

        private Log() { }

        /// <summary>
        /// Delete the log file.
        /// </summary>
        public static void Clear()
        {
            File.Delete(s_logfilename);
        }

        /// <summary>
        /// Set the log location for the application and clear the log.
        /// </summary>
        public static void Initialise(string applicationname)
        {
            Log.ApplicationName = applicationname;
            Log.Clear();
        }

        /// <summary>
        /// Write a formatted entry to the log.
        /// </summary>
        public static void WriteEntry(int loglevel, string format, params object[] args)
        {
            if (loglevel >= s_errlevel)
            {
                // Example: level 10 with "Error copying file: {0}" writes Service, the Date and
                // Time prefix, then the message with {0} filled; an empty line follows, since
                // WriteLine adds a second newline.
                format = s_appname + Log.Timestamp + format + Environment.NewLine;

                Log.WriteLine(string.Format(format, args));
            }
        }

        /// <summary>
        /// Write an exception to the log.
        /// </summary>
        public static Exception WriteEntry(int loglevel, Exception e)
        {
            // Returns the same exception so a caller can log and rethrow in one statement; Handle
            // receives the full ToString text, including the stack trace.
            WriteEntry(loglevel, "Exception '{0}' Handle '{1}' Message '{2}' Name '{3}'",
                e.GetType().Name, e, e.Message, e.Source);

            return e;
        }

        /// <summary>
        /// Log file name; setting it places the log in a folder named after the application.
        /// </summary>
        public static string ApplicationName
        {
            // The getter returns the log file path, e.g. C:\svc\qualeTix\qualetix.log after a set
            // with qualeTix.
            get { return s_logfilename; }
            set
            {
                int usrtmppos;
                string fullpath;
                string executingpath;

                executingpath = Log.GetExecutingPath();

                // A null name becomes the folder app, and spaces are removed, so "quale Tix" gives
                // the folder qualeTix.
                if (value == null)
                    value = "app";

                // get rid of spaces in folder
                if (value.Contains(" "))
                    value = value.Replace(" ", "");

                if (!Directory.Exists(executingpath))
                    Directory.CreateDirectory(executingpath);

                fullpath = Path.Combine(executingpath, value);

                // remove shadows from app name
                if (fullpath.Contains("ShadowCopyDirectories"))
                {
                    // Paths run from a shadow copy cache are cut back by fixed offsets around the
                    // marker text before the folder is created.
                    usrtmppos = fullpath.IndexOf("ShadowCopyDirectories");

                    fullpath = fullpath.Remove(0, usrtmppos + 22);
                    usrtmppos = fullpath.IndexOf("\\tmp"); // remove \tmpxxx folder name
                    if (usrtmppos >= 0)
                        fullpath = fullpath.Remove(usrtmppos, 3);
                }

                // remove more shadows
                if (fullpath.Contains("ShadowCopy"))
                {
                    usrtmppos = fullpath.IndexOf("ShadowCopy");

                    fullpath = fullpath.Remove(usrtmppos - 1, 13);
                    fullpath = fullpath.Remove(usrtmppos + 11, 1);
                }

                if (!Directory.Exists(fullpath))
                    Directory.CreateDirectory(fullpath);

                // The current file name is combined in, so on a later set, when it is already a
                // full path, Path.Combine returns it unchanged and the log stays where it was
                // first placed.
                s_logfilename = Path.Combine(fullpath, s_logfilename);
            }
        }

        /// <summary>
        /// Date and time prefix of a log entry.
        /// </summary>
        private static string Timestamp
        {
            get { return string.Format("Date '{0}' Time '{1}' ", DateTime.Now.ToString("dd/MM/yyyy"), DateTime.Now.ToString("HH:mm:ss")); }
        }

        /// <summary>
        /// Folder the application runs from.
        /// </summary>
        private static string GetExecutingPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
        /// Append a line to the log file.
        /// </summary>
        private static void WriteLine(string text)
        {
            // AppendText creates the file if missing; opening it per line means no handle stays
            // open between entries.
            using (StreamWriter sw = File.AppendText(s_logfilename))
            {
                sw.AutoFlush = true;
                sw.WriteLine(text);
            }
        }
    }
}
