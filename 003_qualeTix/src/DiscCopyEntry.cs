/*
 * Describes a whole source location to copy, with Source as the location read from and Destination
 * as the folder under which each file's relative destination is placed. Both item lists are
 * created empty on first read, so the dispatcher can test Count and add to them without null
 * checks. When ItemsToCopy is empty the dispatcher fills it by walking Source, and after each file
 * attempt it appends the file entry to ItemsCopied.
 */
using System;
using System.Collections.Generic;

namespace qualeTix
{
    /// <summary>
    /// Specifies a disc to copy or a removable file system to copy to.
    /// </summary>
    [Serializable]
    internal class DiscCopyEntry : CopyEntry
    {
        private List<CopyEntry> m_tocopy;
        private List<CopyEntry> m_copied;

        /// <summary>
        /// Creates a new DiscCopyEntry instance.
        /// </summary>
        /// <param name="source">Disc location (D: - disc drive, E: - portable, F: - harddisk).</param>
        /// <param name="destination">Path to store disc contents in remote store.</param>
        internal DiscCopyEntry(string source, string destination)
        {
            this.Source = source;
            this.Destination = destination;
        }

        /// <summary>
        /// Creates a new DiscCopyEntry instance.
        /// </summary>
        /// <param name="source">Disc location (D: - disc drive, E: - portable, F: - harddisk).</param>
        /// <param name="destination">Path to store disc contents in remote store.</param>
        /// <param name="itemstocopy">Items to copy from disc.</param>
        internal DiscCopyEntry(string source, string destination, List<CopyEntry> itemstocopy)
        {
            this.Source = source;
            this.Destination = destination;
            // Passing null is allowed: the getter replaces it with a new empty list, which the
            // dispatcher treats as a request to copy everything under Source.
            this.ItemsToCopy = itemstocopy;
        }

        // ***** Properties ***** //

        /// <summary>
        /// Items to copy from this disc.
        /// </summary>
        internal List<CopyEntry> ItemsToCopy
        {
            get
            {
                if (m_tocopy == null)
                    m_tocopy = new List<CopyEntry>();

                return m_tocopy;
            }
            set { m_tocopy = value; }
        }

        /// <summary>
        /// Items copied from this disc.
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
    }
}
