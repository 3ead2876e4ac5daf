/*
 * Reads the Media Center host's capabilities once, on first use of the class, and exposes whether
 * the "VideoRenderer" capability is absent or false.
 */
namespace SolmeTo
{
    using Microsoft.Win32;
    using System.Management;
    using System.Xml.Serialization;
    using SolmeTo;
    using ehiProxy;
    using Microsoft.MediaCenter.Guide;
    using SolmeTo.MovieMetadata;
    using System.Windows.Forms;

    static class Capabilities
    {
        private static bool c_IsExtender;

        /// <summary>
        /// This static constructor runs once, before Is_Extender is first read, so the value is
        /// fixed for the process and needs AddInHost.Current to be set by then.
        /// </summary>
        static Capabilities()
        {
            // The key test comes first so that a missing key falls to the else branch.
            if (Microsoft.MediaCenter.Hosting.AddInHost.Current.MediaCenterEnvironment.Capabilities.ContainsKey("VideoRenderer") &&
                (bool)Microsoft.MediaCenter.Hosting.AddInHost.Current.MediaCenterEnvironment.Capabilities["VideoRenderer"])
            {
                c_IsExtender = false;
            }
            else
            {
                c_IsExtender = true;
            }
        }

        internal static bool Is_Extender
        {
            get { return c_IsExtender; }
        }
    }
}
