/*
 * Runs queued copy jobs one at a time on a single background thread and is published over remoting
 * so clients can submit, pause, cancel and watch jobs. Start creates the queue and thread; Submit
 * appends under a lock on the queue; the Dispatch loop takes the head job when Running and idle,
 * copies its items through DoCopy, then removes it and records it as LastJob. Stop sets Stopping
 * and waits for the loop to clear m_isRunning. Per-file failures are logged and swallowed, so a
 * job only gets an Error when something escapes DoJob.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.Threading;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Permissions;

[assembly: PermissionSet(SecurityAction.RequestMinimum,
    Name = "FullTrust")]

namespace qualeTix
{
    /// <summary>
    /// Base dispatcher class.
    /// </summary>
    internal class Dispatcher : MarshalByRefObject
    {
        private List<Job> m_queue;
        private volatile bool m_isRunning;
        private Thread m_thread;
        private DispatcherState m_state;
        /// <summary>
        /// Job the dispatch thread is working on, null between jobs; it is also the loop's idle
        /// test, so a new job is only taken once this has been cleared.
        /// </summary>
        private Job m_current;
        private Job m_last;

        // ***** Constructors ***** //

        /// <summary>
        /// Create a new Dispatcher.
        /// </summary>
        internal Dispatcher()
        {
            State = DispatcherState.Stopped;
        }

        // ***** Properties ***** //

        /// <summary>
        /// Dispatcher state.
        /// </summary>
        public DispatcherState State
        {
            get { return m_state; }
            private set { m_state = value; }
        }

        /// <summary>
        /// Current job.
        /// </summary>
        public Job CurrentJob
        {
            get { return m_current; }
            private set { m_current = value; }
        }

        /// <summary>
        /// The last completed job.
        /// </summary>
        public Job LastJob
        {
            get { return m_last; }
            private set { m_last = value; }
        }

        /// <summary>
        /// Dispatcher queue.
        /// </summary>
        public List<Job> Queue
        {
            get { return m_queue; }
        }

        // ***** Public Methods ***** //

        /// <summary>
        /// Create and start the dispatch thread.
        /// </summary>
        public void Start()
        {
            // Start must run before Submit, since the queue only exists from here until Stop sets
            // it back to null; a new list replaces any earlier one.
            m_queue = new List<Job>();
            m_thread = new Thread(new ThreadStart(Dispatch));
            m_isRunning = true;

            State = DispatcherState.Running;
            m_thread.Start();
        }

        /// <summary>
        /// Stop & Exit the dispatch thread.
        /// </summary>
        public void Stop()
        {
            // Stopping is the only state the loop exits on; a job being copied is not interrupted,
            // so this waits in one-second polls until DoJob returns and the loop sees the new
            // state.
            State = DispatcherState.Stopping;

            while (m_isRunning)
                Thread.Sleep(1000);

            m_queue = null;
            m_thread = null;
            State = DispatcherState.Stopped;
        }

        /// <summary>
        /// Pause the dispatcher.
        /// </summary>
        public void Pause()
        {
            State = DispatcherState.Paused;
        }

        /// <summary>
        /// Unpause the dispatcher.
        /// </summary>
        public void Continue()
        {
            State = DispatcherState.Running;
        }

        /// <summary>
        /// Submit a new job to the dispatcher queue.
        /// </summary>
        /// <param name="job">New job to add.</param>
        /// <returns>Id of submitted job.</returns>
        public Guid Submit(Job job)
        {
            // A fresh Guid overwrites any Id the caller set; the returned value is what identifies
            // the job in Queue, CurrentJob or LastJob.
            job.Id = Guid.NewGuid();
            lock (m_queue)
                m_queue.Add(job);
            return job.Id;
        }

        /// <summary>
        /// Restart the dispatcher thread.
        /// </summary>
        public void Restart()
        {
            State = DispatcherState.Paused;
            Thread.Sleep(1000);
            Stop();
            Start();
        }

        /// <summary>
        /// Cancel the current job.
        /// </summary>
        public void CancelCurrentJob()
        {
            // Sets the job's flag only; DoJob and DoDiscCopy check it before each item, so the
            // file being copied finishes first.
            if (CurrentJob != null)
                CurrentJob.Cancel();
        }

        // ***** Private methods ***** //

        /// <summary>
        /// Start executing jobs in the queue.
        /// </summary>
        private void Dispatch()
        {
            while (State != DispatcherState.Stopping)
            {
                try
                {
                    // if have job to run
                    if ((State == DispatcherState.Running)
                        && (CurrentJob == null)
                        && (Queue.Count > 0))
                    {
                        lock (Queue)
                            CurrentJob = Queue[0];
                        // The job stays at the head of the queue while it runs and Submit only
                        // appends, so Queue[0] is still this job when it is removed below.
                        DoJob(CurrentJob);

                        lock (Queue)
                            Queue.RemoveAt(0);
                        LastJob = CurrentJob;
                        CurrentJob = null;
                    }
                }
                catch (Exception e)
                {
                    // cleanup previous job
                    if (CurrentJob != null)
                    {
                        // An exception out of DoJob leaves the failing job at index 0; without
                        // removing it here the loop would pick the same job up again.
                        lock (Queue)
                            Queue.RemoveAt(0);
                        LastJob = CurrentJob;
                        CurrentJob = null;

                        // set job error
                        LastJob.Error = new Error(e.HResult, e.ToString());
                    }

                    // log the error message
                    Log.WriteEntry(10, e);
                }
            }
            m_isRunning = false;
        }

        /// <summary>
        /// Copy all items of a job.
        /// </summary>
        /// <param name="job">Job to run.</param>
        private void DoJob(Job job)
        {
            foreach (var entry in job.ItemsToCopy)
            {
                // Cancellation is checked between items only; entries after the cancel point are
                // neither copied nor added to ItemsCopied.
                if (job.Cancelled)
                    break;

                DoCopy(job, entry);
            }
        }

        /// <summary>
        /// Copy a single job item.
        /// </summary>
        /// <param name="job">Owning job.</param>
        /// <param name="entry">Item to copy.</param>
        private void DoCopy(Job job, CopyEntry entry)
        {
            if (entry is FileCopyEntry)
                DoFileCopy(job, (FileCopyEntry)entry, new NativeMethods.CopyProgressRoutine(OnFileCopyProgress));
            else if (entry is DiscCopyEntry)
                DoDiscCopy(job, (DiscCopyEntry)entry);
        }

        /// <summary>
        /// Copy the contents of a disc.
        /// </summary>
        /// <param name="job">Owning job.</param>
        /// <param name="disc">Disc to copy.</param>
        private void DoDiscCopy(Job job, DiscCopyEntry disc)
        {
            // read the disc contents if no items were given
            if (disc.ItemsToCopy.Count == 0)
                disc.ItemsToCopy = GetAllFilesInDirectory(disc.Source, string.Empty);

            var callback = new NativeMethods.CopyProgressRoutine(NewFileCopyProgress);

            foreach (var entry in disc.ItemsToCopy)
            {
                if (job.Cancelled)
                    break;

                var file = entry as FileCopyEntry;
                if (file != null)
                    DoFileCopy(job, disc, file, callback);
            }

            // The disc is added to the job's copied list once, after its files, even when its loop
            // ended early on cancel.
            lock (job.ItemsCopied)
                job.ItemsCopied.Add(disc);
        }

        /// <summary>
        /// Copies one file of a disc to the disc's Destination joined with the file's relative
        /// Destination, recording the file in the disc's ItemsCopied whether or not the copy
        /// succeeded.
        /// </summary>
        private void DoFileCopy(Job job, DiscCopyEntry disc, FileCopyEntry file, NativeMethods.CopyProgressRoutine callback)
        {
            bool cancel = false;

            try
            {
                // do file copy operation
                if (!job.Cancelled)
                {
                    // Example: disc Destination E:\store and file Destination docs\a.txt give
                    // E:\store\docs\a.txt.
                    string destination = Path.Combine(disc.Destination, file.Destination);
                    Directory.CreateDirectory(Path.GetDirectoryName(destination));
                    job.CurrentFile = Path.GetFileName(file.Source);

                    // Blocks until the copy ends; on failure it returns false and the Win32 error
                    // text becomes the message of the exception caught below.
                    bool success = NativeMethods.CopyFileEx(
                        file.Source,
                        destination,
                        callback,
                        IntPtr.Zero,
                        ref cancel,
                        NativeMethods.CopyFileOptions.None);

                    if (!success)
                    {
                        string text = NativeMethods.GetLastWin32ErrorText();
                        throw new Exception(text);
                    }
                }
            }
            catch (Exception e)
            {
                // The error is logged at levels 0 and 10 and then swallowed, so the next file
                // still runs and the job gets no Error for it.
                Log.WriteEntry(0, "Error copying file: {0}", file.Source);
                Log.WriteEntry(10, e);                
            }
            finally
            {
                // mark item as copied (even if error)
                lock (disc.ItemsCopied)
                    disc.ItemsCopied.Add(file);
            }
            
            // Reached after the copy returned or its failure was logged; a set cancel flag becomes
            // a job cancel so the remaining files are skipped, otherwise CurrentFile is cleared.
            if (cancel)
                job.Cancel();
            else
                job.CurrentFile = null;
        }

        /// <summary>
        /// Copies a file entry listed directly in the job to its own Destination path, with no
        /// folder created first, and records it in the job's ItemsCopied whatever the outcome.
        /// </summary>
        private void DoFileCopy(Job job, FileCopyEntry file, NativeMethods.CopyProgressRoutine callback)
        {
            bool cancel = false;

            try
            {
                // do file copy operation
                if (!job.Cancelled)
                {
                    job.CurrentFile = Path.GetFileName(file.Source);
                    bool success = NativeMethods.CopyFileEx(
                        file.Source,
                        file.Destination,
                        callback,
                        IntPtr.Zero,
                        ref cancel,
                        NativeMethods.CopyFileOptions.None);

                    if (!success)
                    {
                        string text = NativeMethods.GetLastWin32ErrorText();
                        throw new Exception(text);
                    }
                }
            }
            catch (Exception e)
            {
                Log.WriteEntry(0, "Error copying file: {0}", file.Source);
                Log.WriteEntry(10, e);
            }
            finally
            {
                // mark item as copied (even if error)
                lock (job.ItemsCopied)
                    job.ItemsCopied.Add(file);
            }

            if (cancel)
                job.Cancel();
            else
                job.CurrentFile = null;
        }

        /// <summary>
        /// Walks root recursively and returns one FileCopyEntry per file, Source the full path and
        /// Destination the path relative to root, files before subfolders at each level. Example:
        /// root D:\ holding D:\a.txt and D:\x\b.txt yields destinations a.txt and x\b.txt.
        /// </summary>
        private List<CopyEntry> GetAllFilesInDirectory(string root, string sub)
        {
            var list = new List<CopyEntry>();
            string current = Path.Combine(root, sub);

            foreach (string file in Directory.GetFiles(current))
            {
                string name = Path.GetFileName(file);
                var fileentry = new FileCopyEntry(
                    Path.Combine(current, name),
                    Path.Combine(sub, name));
                list.Add(fileentry);
            }

            foreach (string directory in Directory.GetDirectories(current))
            {
                list.AddRange(GetAllFilesInDirectory(root, Path.Combine(sub, Path.GetFileName(directory))));
            }
            return list;
        }

        /// <summary>
        /// Both progress routines ignore every figure and return Continue, so copies always run to
        /// the end; this one serves files listed directly in a job, NewFileCopyProgress those of a
        /// disc.
        /// </summary>
        private NativeMethods.CopyFileCallbackAction OnFileCopyProgress(
            long filesize, long transferred, long total, long chunk, 
            int filenum, int numfiles, 
            IntPtr srchandle, IntPtr dsthandle, IntPtr filedata)
        {
            return NativeMethods.CopyFileCallbackAction.Continue;
        }

        private NativeMethods.CopyFileCallbackAction NewFileCopyProgress(
            long filesize, long transferred, long total, long chunk, 
            int filenum, int numfiles, 
            IntPtr srchandle, IntPtr dsthandle, IntPtr filedata)
        {
            return NativeMethods.CopyFileCallbackAction.Continue;
        }

        /// <summary>
        /// Keep the remoted object alive for the lifetime of the service.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            // A null lease means the remoting runtime never expires the published dispatcher,
            // however long clients stay away.
            return null;
        }
    }
}
