/*
 * Base entry for one copy: a source path and a destination path, both plain settable strings that
 * start null; serializable so entries and the derived file and disc entries can travel by value
 * inside a Job.
 */
using System;

namespace qualeTix
{
    /// <summary>
    /// Specifies a file to copy.
    /// </summary>
    [Serializable]
    internal class CopyEntry
    {
        private string m_source;
        private string m_destination;

        // ***** Properties ***** //

        /// <summary>
        /// File to copy.
        /// </summary>
        internal string Source
        {
            get { return m_source; }
            set { m_source = value; }
        }

        /// <summary>
        /// Destination to copy to.
        /// </summary>
        internal string Destination
        {
            get { return m_destination; }
            set { m_destination = value; }
        }
    }
}
