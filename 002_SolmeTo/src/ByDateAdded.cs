namespace SolmeTo
{
    using ehiProxy;
    using Microsoft.MediaCenter.GuidePlatform;
    using Microsoft.MediaCenter.Hosting;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Security.Policy;

    /// <summary>
    /// This AddIn provides the support for handling movies in the DVD Loader and SolmeTo.
    /// </summary>
    public class ByDateAdded : IAddInEntryPoint, IAddInModule
    {
        private Session _session;

        /// <summary>
        /// This function is called by the AddIn host to initialize the AddIn.
        /// </summary>
        /// <param name="appInfo">Dictionary of application level information.</param>
        /// <param name="entryPointInfo">Dictionary of AddIn entry point specific information.</param>
        public void Initialize(Dictionary<string, object> appInfo, Dictionary<string, object> entryPointInfo)
        {
            Log.Initialise("SolmeTo");
        }

        /// <summary>
        /// This function is called by the AddIn host to uninitialize the AddIn.
        /// </summary>
        public void Uninitialize()
        {
        }


        /// <summary>
        /// This function is called by the AddIn host when the AddIn is launched.
        /// </summary>
        /// <param name="host">AddInHost associated with the AddIn.</param>
        public void Launch(AddInHost host)
        {
            // the library newest first
            _session = AddInCommon.GoToBrowseLibraryPage(1);
        }

        private static string str_VersionInfo()
        {
            return "";
        }
    }

    /// <summary>
    /// Sorts movies newest first: y is compared with x, the reverse of ascending order.
    /// </summary>
    class MovieDateAddedComparer : IComparer
    {
        public int Compare(Object x, Object y)
        {

            // Both arguments must be Movie, or the casts throw InvalidCastException. Equal
            // DateAdded values return 0, so their relative order is not fixed by this comparer.
            return ((Movie)y).DateAdded.CompareTo(((Movie)x).DateAdded);
        }
    }
}
