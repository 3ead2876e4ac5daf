using System.Security.Policy;
using System.ServiceProcess;

namespace qualeTix
{
    /// <program>
    /// End users program class.
    /// </program>
    internal static class Program
    {
        /// <program>
        /// The main entry point for the application.
        /// </program>
        private static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] { new Service() };
            ServiceBase.Run(ServicesToRun);
        }
    }
}
