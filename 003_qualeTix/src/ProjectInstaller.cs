/*
 * Registers the service at install time: it runs as NetworkService, starts automatically and waits
 * for its listed dependency to start first. RunInstaller(true) lets the install tool find this
 * class.
 */
using System.Configuration.Install;
using System.ServiceProcess;

namespace qualeTix
{
    /// <summary>
    /// Project installer class.
    /// </summary>
    [System.ComponentModel.RunInstallerAttribute(true)]
    public class ProjectInstaller : Installer
    {
        private System.ComponentModel.IContainer components;
        private ServiceProcessInstaller serviceProcessInstaller1;
        private ServiceInstaller serviceInstaller1;

        /// <summary>
        /// Create a new ProjectInstaller.
        /// </summary>
        public ProjectInstaller()
        {
            InitializeComponent();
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
        /// Both installers go into Installers, so one install run applies the account setting and
        /// creates the service entry together.
        /// </summary>
        private void InitializeComponent()
        {
            this.serviceProcessInstaller1 = new ServiceProcessInstaller();
            this.serviceInstaller1 = new ServiceInstaller();

            // 
            // serviceProcessInstaller1
            // 
            this.serviceProcessInstaller1.Account = ServiceAccount.NetworkService;
            this.serviceProcessInstaller1.Password = null;
            this.serviceProcessInstaller1.Username = null;

            // 
            // serviceInstaller1
            // 
            this.serviceInstaller1.Description = "nm movement service - copying to archive.";
            this.serviceInstaller1.DisplayName = "nm calterex";
            this.serviceInstaller1.ServiceName = "qualeTix";
            this.serviceInstaller1.ServicesDependedOn = new string[] { "MSMQ" };
            this.serviceInstaller1.StartType = ServiceStartMode.Automatic;

            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new Installer[] { this.serviceProcessInstaller1, this.serviceInstaller1 });
        }
    }
}
