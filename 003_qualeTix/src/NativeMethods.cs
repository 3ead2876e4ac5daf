/*
 * Declares the Windows CopyFileEx call used to copy files, the progress callback it takes, and the
 * enum values exchanged with it. CopyFileEx runs synchronously and calls the progress routine
 * during the copy; on failure it returns false and leaves the reason for GetLastWin32ErrorText.
 */
using System;
using System.ComponentModel;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using System.Runtime.ConstrainedExecution;

namespace qualeTix
{
    /// <summary>
    /// Declare the `copyfileex` operating system function for copying files.
    /// http://msdn.microsoft.com/en-us/library/windows/desktop/aa363852(v=vs.85).aspx
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static partial class NativeMethods
    {
        /// <summary>
        /// SetLastError lets Marshal.GetLastWin32Error return this call's error code; CharSet.Auto
        /// selects the Unicode entry point on current Windows.
        /// </summary>
        [DllImport("Kernel32.dll", CharSet=CharSet.Auto, SetLastError=true)]
        internal static extern bool CopyFileEx(
            string lpExistingFileName,
            string lpNewFileName,
            CopyProgressRoutine lpProgressRoutine,
            IntPtr lpData,
            ref Boolean pbCancel,
            CopyFileOptions dwCopyFlags
            );

        /// <summary>
        /// Progress routine called by CopyFileEx after each chunk.
        /// </summary>
        internal delegate CopyFileCallbackAction CopyProgressRoutine(
            long filesize, long transferred, long total, long chunk,
            int filenum, int numfiles,
            IntPtr srchandle, IntPtr dsthandle, IntPtr filedata);

        /// <summary>
        /// get the last win32 error as a string
        /// </summary>
        internal static string GetLastWin32ErrorText()
        {
            int errorCode = Marshal.GetLastWin32Error();
            // Example: code 2 gives "Error is (2) The system cannot find the file specified."
            return "Error is (" + errorCode + ") " + new Win32Exception(errorCode).Message;
        }

        /// <summary>
        /// Values the progress routine returns to CopyFileEx: go on, cancel the copy and delete the
        /// partial file, stop so it can be restarted, or go on without further calls.
        /// </summary>
        internal enum CopyFileCallbackAction : int
        {
            Continue = 0,
            Cancel = 1,
            Stop = 2,
            /// <summary>
            /// Do not send progress messages
            /// </summary>
            Quiet = 3
        }

        /// <summary>
        /// Flags combine with |; All is 1 + 2 + 8 = 11.
        /// </summary>
        [Flags]
        internal enum CopyFileOptions : int
        {
            /// <summary>
            /// use standard copyfileex behaviour
            /// </summary>
            None = 0,
            /// <summary>
            /// if destination file already exists the fail the copy.
            /// </summary>
            FailIfDestinationExists = 1,
            /// <summary>
            /// track the copy progress so that a failed copy can be restarted
            /// </summary>
            Restartable = 2,
            /// <summary>
            /// copy an encrypted file even if the destination copy cannot be encrypted
            /// </summary>
            AllowDecryptedDestination = 8,
            /// <summary>
            /// all of the above (FailIfDestinationExists | Restartable | AllowDecryptedDestination)
            /// </summary>
            All = 11
        }
    }
}
