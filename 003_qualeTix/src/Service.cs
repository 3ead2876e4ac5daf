/*
 * Hosts the dispatcher as a Windows service. The constructor names the log folder after the
 * service, creates the dispatcher and publishes it over remoting; the service control events then
 * start, stop, pause and continue its dispatch thread.
 */
using System;
using System.ServiceProcess;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization.Formatters;

namespace qualeTix
{
    /// <summary>
    /// Move service class.
    /// </summary>
    public class Service : ServiceBase
    {
        private ObjRef m_objref;
        private Dispatcher m_dispatch;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Create the service, place its log and publish its dispatcher.
        /// </summary>
        public Service()
        {
            InitializeComponent();
            // ServiceName must already be set by InitializeComponent, because it names the log
            // folder.
            Log.Initialise(this.ServiceName);
            m_dispatch = new Dispatcher();
            // Clients can reach the dispatcher from here on, but jobs can only be queued after
            // OnStart, since Start creates the queue.
            m_objref = Remoting.CreateServer(m_dispatch, Environment.MachineName + "qualeTix");
        }

        /// <summary>
        /// Handle OnStart event.
        /// </summary>
        /// <param name="args"></param>
        protected override void OnStart(string[] args)
        {
            m_dispatch.Start();
        }

        /// <summary>
        /// Handle OnStop event.
        /// </summary>
        protected override void OnStop()
        {
            // Blocks until the dispatch loop has exited, which waits for any running job to
            // finish.
            m_dispatch.Stop();
        }

        /// <summary>
        /// Handle OnPause event.
        /// </summary>
        protected override void OnPause()
        {
            m_dispatch.Pause();
        }

        /// <summary>
        /// Handle OnContinue event.
        /// </summary>
        protected override void OnContinue()
        {
            m_dispatch.Continue();
        }

        /// <summary>
        /// clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// CanPauseAndContinue lets the control manager send the pause and continue events handled
        /// above.
        /// </summary>
        private void InitializeComponent()
        {
            this.CanPauseAndContinue = true;
            this.ServiceName = "qualeTix";
        }
    }
}
