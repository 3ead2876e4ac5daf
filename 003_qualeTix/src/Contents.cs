/*
 * Holds one disc's list of items to copy, given at construction, and a separate list of copied
 * items, which stays null until assigned.
 */
using System.Collections.Generic;

namespace qualeTix
{
    /// <summary>
    /// Disc contents.
    /// </summary>
    internal class Contents
    {
        private List<CopyEntry> m_tocopy;
        private List<CopyEntry> m_copied;

        /// <summary>
        /// Creates a new Contents instance.
        /// </summary>
        /// <param name="itemstocopy">Items for this disc.</param>
        internal Contents(List<CopyEntry> itemstocopy)
        {
            m_tocopy = itemstocopy;
        }
        
        // ***** Properties ***** //

        /// <summary>
        /// Items to copy on this disc.
        /// </summary>
        internal List<CopyEntry> ItemsToCopy
        {
            get { return m_tocopy; }
            set { m_tocopy = value; }
        }

        /// <summary>
        /// Item copied this disc.
        /// </summary>
        internal List<CopyEntry> ItemsCopied
        {
            // Unlike DiscCopyEntry, no list is created on first read here, so a list must be
            // assigned before anything is added to it.
            get { return m_copied; }
            set { m_copied = value; }
        }
    }
}
