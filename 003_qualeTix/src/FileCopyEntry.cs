/*
 * A single file to copy, with both paths fixed at construction; the dispatcher copies it with
 * CopyFileEx.
 */
using System;

namespace qualeTix
{
    /// <summary>
    /// Specifies a file to copy.
    /// </summary>
    [Serializable]
    internal class FileCopyEntry : CopyEntry
    {
        internal FileCopyEntry(string source, string destination)
        {
            this.Source = source;
            this.Destination = destination;
        }
    }
}
