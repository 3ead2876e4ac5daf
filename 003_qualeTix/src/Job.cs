/*
 * Describes one copy job submitted to the dispatcher and read back by clients: a name, the entries
 * to copy, and the running status the dispatcher writes as it works. Being serializable rather
 * than remoted by reference, a Job crossing the remoting boundary arrives as a copy. The
 * dispatcher assigns Id on Submit, sets CurrentFile per file, adds each attempted entry to
 * ItemsCopied and sets Error when the job fails; Cancel sets the flag it checks between files.
 */
using System;
using System.Collections.Generic;

namespace qualeTix
{
    /// <summary>
    /// Dispatcher job.
    /// </summary>
    [Serializable]
    internal class Job
    {
        private Guid m_id;
        private string m_name;
        private DateTime m_when;
        private List<CopyEntry> m_tocopy;
        private List<CopyEntry> m_copied;
        private bool m_cancel;
        private Error m_error;
        private int m_progress;
        private int m_progress2;
        private string m_current;
        private object m_data;

        // ***** Constructors ***** //

        /// <summary>
        /// Creates a new Job instance.
        /// </summary>
        /// <param name="name">Name of the job.</param>
        internal Job(string name)
        {
            this.Name = name;
        }

        /// <summary>
        /// Creates a new Job instance.
        /// </summary>
        /// <param name="name">Name of the job.</param>
        /// <param name="itemstocopy">Items to copy.</param>
        internal Job(string name, List<CopyEntry> itemstocopy)
        {
            this.Name = name;
            // A null list is allowed; the getter then supplies an empty one and the job copies
            // nothing.
            this.ItemsToCopy = itemstocopy;
        }

        // ***** Properties ***** //

        /// <summary>
        /// Job id.
        /// </summary>
        internal Guid Id
        {
            get 
            {
                return m_id;
            }
            set { m_id = value; }
        }

        /// <summary>
        /// Job name.
        /// </summary>
        internal string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// Time job was submitted.
        /// </summary>
        internal DateTime Submitted
        {
            get { return m_when; }
            set { m_when = value; }
        }

        /// <summary>
        /// Items to copy.
        /// </summary>
        public List<CopyEntry> ItemsToCopy
        {
            get 
            { 
                // Both lists are created on first read, so the dispatcher can iterate and lock
                // them without null checks.
                if (m_tocopy == null)
                    m_tocopy = new List<CopyEntry>();

                return m_tocopy; 
            }
            set { m_tocopy = value; }
        }

        /// <summary>
        /// Items copied.
        /// </summary>
        internal List<CopyEntry> ItemsCopied
        {
            get 
            {
                if (m_copied == null)
                    m_copied = new List<CopyEntry>();

                return m_copied; 
            }
            set { m_copied = value; }
        }

        /// <summary>
        /// Cancel coping at any time.
        /// </summary>
        internal bool Cancelled
        {
            // Polled by the dispatcher before each entry, so cancelling stops at the next file
            // boundary rather than mid-copy.
            get { return m_cancel; }
            set { m_cancel = value; }
        }

        internal Error Error
        {
            get { return m_error; }
            set { m_error = value; }
        }

        internal int JobProgress
        {
            get { return m_progress; }
            set { m_progress = value; }
        }

        internal int FileProgress
        {
            get { return m_progress2; }
            set { m_progress2 = value; }
        }

        /// <summary>
        /// Holds only the name of the file being copied and is null between files; it keeps the
        /// name when a copy ends in cancel.
        /// </summary>
        internal string CurrentFile
        {
            get { return m_current; }
            set { m_current = value; }
        }

        // user specific data
        internal object Data
        {
            get { return m_data; }
            set { m_data = value; }
        }
        internal void Cancel()
        {
            this.Cancelled = true;
        }
    }
}
