/*
 * Entry point that hands a single Service instance to the service control manager; ServiceBase.Run
 * blocks until the service stops, so nothing runs after it.
 */
using System.Security.Policy;
using System.ServiceProcess;

namespace qualeTix
{
    /// <summary>
    /// End users program class.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        private static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] { new Service() };
            ServiceBase.Run(ServicesToRun);
        }
    }
}
